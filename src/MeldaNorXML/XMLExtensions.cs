/*
 * Adds RemoveSelf to XmlNode, detaching a node from its parent; a parentless node only produces a
 * log message.
 */
using System.Xml;
using UnityEngine;


namespace MeldaNorXML
{
    public static class XMLExtensions
    {
        public static void RemoveSelf(this XmlNode node)
        {
            try
            {
                node.ParentNode.RemoveChild(node);
            }
            catch
            {
                Debug.Log("Error, " + node.Name + " has no parent and cannot be removed.");
            }
        }
    }
}
