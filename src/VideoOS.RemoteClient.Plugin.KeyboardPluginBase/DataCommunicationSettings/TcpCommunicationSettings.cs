/*
 * Holds the TCP port number of a keyboard connection and moves it to and from XML as a
 * CommunicationSettings element with a PortNumber child.
 */
using System.Xml;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings
{
    public class TcpCommunicationSettings : CommunicationSettingsBase
    {
        /// <summary>
        /// Builds the settings directly from a port number, without reading any XML.
        /// </summary>
        public TcpCommunicationSettings(int portNumber)
        {
            PortNumber = portNumber;
        }

        public TcpCommunicationSettings(XmlNode node):base(node)
        {
        }

        public int PortNumber { get; set; }

        /// <summary>
        /// Reads CommunicationSettings/PortNumber under node. A missing element, or text that
        /// int.Parse rejects, is ignored and PortNumber keeps its current value; "abc" leaves it
        /// unchanged.
        /// </summary>
        public override void Deserialize(XmlNode node)
        {
            XmlNode commPropNode = null;
            try
            {
                commPropNode = node.SelectSingleNode("CommunicationSettings");
            }
            catch { }

            if (commPropNode != null)
            {
                XmlNode portNode = null;
                try
                {
                    portNode = commPropNode.SelectSingleNode("PortNumber");
                    if (portNode != null)
                    {
                        PortNumber = int.Parse(portNode.InnerText);
                    }
                }
                catch { }

            }
        }

        /// <summary>
        /// Reuses an existing CommunicationSettings element and removes its old values first.
        /// </summary>
        public override void Serialize(XmlDocument xmlDocument, XmlElement rootElement)
        {
            XmlNode commPropNode = rootElement.SelectSingleNode("CommunicationSettings");
            if (commPropNode == null)
            {
                commPropNode = xmlDocument.CreateElement("CommunicationSettings");
                rootElement.AppendChild(commPropNode);
            }
            // RemoveAll drops both children and attributes, so a port of 8080 ends as exactly
            // <CommunicationSettings><PortNumber>8080</PortNumber></CommunicationSettings>.
            commPropNode.RemoveAll();
            XmlElement portnode = xmlDocument.CreateElement("PortNumber");
            portnode.InnerText = PortNumber.ToString();
            commPropNode.AppendChild(portnode);
        }
    }
}
