/*
 * Holds the six serial port settings and stores them as child elements of a CommunicationSettings
 * element. The XmlNode constructor fills them through the base constructor, which calls
 * Deserialize, and the other constructor sets them directly. Serialize writes numbers as decimal
 * text and enums by name, and Deserialize parses the same forms, so saved settings read back to
 * the same values. SerialPortDataCommunication builds its SerialPort from these properties when it
 * initializes.
 */
#region Using directives

using System;
using System.IO.Ports;
using System.Xml;

#endregion

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings
{
    /// <summary>
    /// Settings for using serialport when communication with the keyboard
    /// </summary>
    public class SerialCommunicationSettings : CommunicationSettingsBase
    {
        /// <summary>
        /// The parameterless base constructor runs here, so no XML is read and the values are
        /// stored as given, with no range checks.
        /// </summary>
        public SerialCommunicationSettings(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits, Handshake handshake)
        {
            PortName = portName;
            BaudRate = baudRate;
            Parity = parity;
            DataBits = dataBits;
            StopBits = stopBits;
            Handshake = handshake;
        }

        /// <summary>
        /// Deserialize runs through the base constructor, so any value missing from the XML keeps
        /// its default: null, 0 or the first enum value.
        /// </summary>
        public SerialCommunicationSettings(XmlNode node)
            : base(node)
        { }

        public string PortName { get; set; }

        public int BaudRate { get; set; }
        public Parity Parity { get; set; }
        public int DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public Handshake Handshake { get; set; }

        /// <summary>
        /// Calling this directly with a null node makes SelectSingleNode throw inside the first
        /// try; the empty catch swallows it and no property changes.
        /// </summary>
        public override void Deserialize(XmlNode node)
        {
            XmlNode xn = null;
            try
            {
                // Reads the CommunicationSettings child of the given node, the same element
                // Serialize writes under rootElement.
                xn = node.SelectSingleNode("CommunicationSettings");
            }
            catch { }
            if (xn != null)
            {
                XmlNode n = null;
                // Every field is parsed in its own try block, so a bad value affects only that
                // field and is skipped silently.
                try
                {
                    n = xn.SelectSingleNode("PortName");
                    if (n != null)
                        PortName = n.InnerText.Trim();
                }
                catch { }
                try
                {
                    n = xn.SelectSingleNode("BaudRate");
                    // A value such as "9600" parses to 9600. Text that is not a whole number, such
                    // as "9600.5", throws, and BaudRate keeps its earlier value.
                    if (n != null)
                        BaudRate = int.Parse(n.InnerText.Trim());
                }
                catch { }
                try
                {
                    n = xn.SelectSingleNode("DataBits");
                    if (n != null)
                        DataBits = int.Parse(n.InnerText.Trim());
                }
                catch { }
                try
                {
                    n = xn.SelectSingleNode("Parity");
                    // Matching is case-sensitive, so the name must be spelled as Serialize writes
                    // it, such as "None"; "none" fails and the field is left alone.
                    if (n != null)
                        Parity = (Parity)Enum.Parse(typeof(Parity), n.InnerText.Trim());
                }
                catch { }
                try
                {
                    n = xn.SelectSingleNode("StopBits");
                    if (n != null)
                        StopBits = (StopBits)Enum.Parse(typeof(StopBits), n.InnerText.Trim());
                }
                catch { }
                try
                {
                    n = xn.SelectSingleNode("Handshake");
                    if (n != null)
                        Handshake = (Handshake)Enum.Parse(typeof(Handshake), n.InnerText.Trim());
                }
                catch { }
            }
        }

        public override void Serialize(XmlDocument xmlDocument, XmlElement rootElement)
        {
            // An existing CommunicationSettings element is reused, and its old values are removed
            // first.
            var n = rootElement.SelectSingleNode("CommunicationSettings");
            if (n == null)
            {
                n = xmlDocument.CreateElement("CommunicationSettings");
                rootElement.AppendChild(n);
            }
            // On an element, RemoveAll clears attributes as well as child nodes, so nothing from
            // an earlier save is left.
            n.RemoveAll();
            XmlElement ep = xmlDocument.CreateElement("PortName");
            ep.InnerText = PortName;
            n.AppendChild(ep);
            ep = xmlDocument.CreateElement("BaudRate");
            ep.InnerText = BaudRate.ToString();
            n.AppendChild(ep);
            ep = xmlDocument.CreateElement("Parity");
            // Enum values are written by name, which is the form the Enum.Parse calls in
            // Deserialize expect.
            ep.InnerText = Parity.ToString();
            n.AppendChild(ep);
            ep = xmlDocument.CreateElement("DataBits");
            ep.InnerText = DataBits.ToString();
            n.AppendChild(ep);
            ep = xmlDocument.CreateElement("StopBits");
            ep.InnerText = StopBits.ToString();
            n.AppendChild(ep);
            ep = xmlDocument.CreateElement("Handshake");
            ep.InnerText = Handshake.ToString();
            n.AppendChild(ep);
        }
    }
}
