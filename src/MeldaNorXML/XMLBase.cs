/*
 * Shared base for the XML stores: each subclass owns one XmlDocument and gets a depth-first node
 * finder and an attribute helper.
 */
using UnityEngine;
using System.Xml;

namespace MeldaNorXML
{
    public class XMLBase
    {
        /// <summary>
        /// Replaces spaces in stored element names, since XML names cannot contain spaces.
        /// </summary>
        public static string SPACEPARSED = "_";

        /// <summary>
        /// With no resolver, loading fetches no external entities or DTDs.
        /// </summary>
        protected XmlDocument myXML = new XmlDocument { XmlResolver = null };

        /// <summary>
        /// Checks the node itself, then each child subtree in order; returns null if nothing
        /// matches.
        /// </summary>
        protected XmlNode FindNode(XmlNode curr_node, string name)
        {
            if (curr_node.Name == name)
            {
                return curr_node;
            }

            XmlNode temp = null;
            foreach (XmlNode child in curr_node.ChildNodes)
            {
                temp = FindNode(child, name);
                if (temp != null)
                {
                    return temp;
                }
            }

            return temp;
        }

        protected void AddAttribute(XmlNode node, string name, string val)
        {
            XmlAttribute attribute = myXML.CreateAttribute(name);
            attribute.Value = val;
            node.Attributes.Append(attribute);
        }
    }
}
