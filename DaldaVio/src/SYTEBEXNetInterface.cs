/*
 * Wraps a network interface with its position in a list, and shows it as the interface's first
 * IPv4 address followed by its name in parentheses.
 */
using System;


using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace DaldaVio
{
    public class SYTEBEXNetInterface
    {
        /// <summary>
        /// The network argument must not be null, because its Name is read here.
        /// </summary>
        public SYTEBEXNetInterface (NetworkInterface network, int index)
        {
            this.index = index;
            this.name = network.Name;
            this.network = network;
 
        }
        private int index { get; set; }
        private string name { get; set; }
        private NetworkInterface network { get; set; }

        public override string ToString()
        {
            return this.getIpAddress() + " (" + this.name + ")";
        }

        /// <summary>
        /// True only at position 0, whatever the wrapped interface is.
        /// </summary>
        public bool isAuto()
        {
            return (this.index == 0);
        }

        /// <summary>
        /// Returns the first IPv4 unicast address in listed order, or null if there is none;
        /// ToString then yields " (name)".
        /// </summary>
        public String getIpAddress()
        {
            String ip = null;

            if (this.network == null) return null;
            var props = this.network.GetIPProperties();

            foreach (var addrInfo in props.UnicastAddresses)
            {
                if (addrInfo.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    ip = addrInfo.Address.ToString();
                    break;
                }
            }

            return ip; 
        }
    }
}
