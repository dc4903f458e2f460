/*
 * Lets the user pick a network adapter and passes its address to the settings form that opened
 * this dialog. On load, the form lists Wi-Fi and Ethernet adapters that have a gateway other than
 * 0.0.0.0. If none are found or the lookup fails, it shows a placeholder line instead. OK sends
 * the selected adapter's address to the settings form, and both buttons close the dialog.
 */
using ConfigUtil;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace DaldaVio
{
    public partial class IpListForm : Form
    {
        private SettingsForm setForm;

        public IpListForm(SettingsForm setForm)
        {
            InitializeComponent();
            this.setForm = setForm;
        }

        public List<SYTEBEXNetInterface> GetPhysicalInterfaceList()
        {
            List<SYTEBEXNetInterface> ifaceList = new List<SYTEBEXNetInterface>();
            try
            {
                // Counts every enumerated adapter, kept or not, so each entry's index is its
                // position in the full adapter list; if the third adapter is the first Ethernet
                // one kept, it gets 2.
                int i = 0;
                foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
                {
                    IPInterfaceProperties adapterProperties = item.GetIPProperties();
                    GatewayIPAddressInformationCollection addressList = adapterProperties.GatewayAddresses;
                    if (addressList.Count > 0)
                    {
                        foreach (GatewayIPAddressInformation address in addressList)
                        {
                            if ((!address.Equals(null) && !address.Address.ToString().Equals("0.0.0.0")))
                            {
                                if (item.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
                                    item.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                                {
                                    SYTEBEXNetInterface iface = new SYTEBEXNetInterface(item, i);
                                    ifaceList.Add(iface);
                                    // One entry an adapter, however many gateways it has.
                                    break;
                                }
                            }
                        }
                    }
                    i++;
                }
            }
            catch (Exception)
            {
                // Any failure while reading adapters yields null instead of a partial list, which
                // the load handler treats like an empty one.
                return null;
            }

            return ifaceList;
        }

        private void IpListForm_Load(object sender, EventArgs e)
        {
            listBox_net.Items.Clear();
            List<SYTEBEXNetInterface> ifaceList = GetPhysicalInterfaceList();
            if (ifaceList == null || ifaceList.Count < 1)
            {
                listBox_net.Items.Add("조회 된 IP 없음");
            }
            else
            {
                foreach (SYTEBEXNetInterface iface in ifaceList)
                {
                    listBox_net.Items.Add(iface);
                }
                // Preselecting the first adapter lets OK work without a click.
                listBox_net.SelectedIndex = 0;
            }

        }

        private void button_net_cencel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void button_net_ok_Click(object sender, EventArgs e)
        {
            // The placeholder entry is a string, so this cast gives null and no address is sent.
            SYTEBEXNetInterface iface = listBox_net.SelectedItem as SYTEBEXNetInterface;
            if (iface != null)
            {
                setForm.setIpAddress(iface.getIpAddress());
            }

            Close();
        }
    }
}
