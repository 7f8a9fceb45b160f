/*
 * Saves furniture definitions to an XML file and reads them back, using the document in the
 * inherited myXML field. The constructor loads the file. AddFurniture appends one element per new
 * piece, named after the piece, with IncreasedStats, DecreasedStats and Ability children, gives it
 * the next numeric ID and saves. The root's first attribute holds a total equal to the last
 * assigned ID, and the lookups accept IDs from 1 to that total.
 */
using System;
using System.Linq;
using System.Xml;
using NortaNix.Battle;
using UnityEngine;

namespace MeldaNorXML
{
    public class FurnitureXML :XMLBase
    {
    
        public FurnitureXML()
        {
            // The file is read at construction, so every other member works on its contents.
            LoadFurnitureXML();
            
        }

        public void AddFurniture(Furniture furniture)
        {
            // A fresh root gets Total 0 here, so later reads and writes of Attributes[0] reach the
            // total.
            if (myXML.DocumentElement.Attributes.Count ==0)
            {
                AddAttribute(myXML.DocumentElement, "Total", "0");
            }
            // Element names cannot hold spaces, so they are replaced; this also changes the name
            // on the caller's Furniture object.
            if (furniture._setPeiceName.Contains(" "))
            {
                furniture._setPeiceName = furniture._setPeiceName.Replace(" ", SPACEPARSED);
            }
            XmlNode node = FindNode(myXML.DocumentElement, furniture._setPeiceName);
            // A name already present is skipped without saving, so a duplicate keeps its first
            // definition.
            if (node == null)
            {
             
                node = myXML.CreateElement(furniture._setPeiceName);
                XmlNode increasedStats = myXML.CreateElement("IncreasedStats");
                //place as attributes
                for(int i = 0;i<furniture.GetIncreasedStat.Length;i++)
                {
                    // Each stat becomes an attribute named after the stat, holding the amount at
                    // the same index, written in the invariant culture so 1.5 is stored as "1.5"
                    // on any machine.
                    string statName = furniture.GetIncreasedStat[i];
                    AddAttribute(increasedStats, statName, furniture.GetIncreaseAmount[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                node.AppendChild(increasedStats);
                XmlNode decreasedStats = myXML.CreateElement("DecreasedStats");
                for (int i = 0; i < furniture.GetDecreasedStat.Length; i++)
                {
                    string statName = furniture.GetDecreasedStat[i];
                    AddAttribute(decreasedStats, statName, furniture.GetDecreasedAmount[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                node.AppendChild(decreasedStats);
                
                XmlNode ability = myXML.CreateElement("Ability");
                AddAttribute(ability, "ID", furniture.AbilityID.ToString());
                node.AppendChild(ability);

                // The element must be appended before SetFunitureId, which reads its previous
                // sibling.
                myXML.DocumentElement.AppendChild(node);
                SetFunitureId(node);
                myXML.Save("Assets/Sprites - Demo/Resources/GameData/Furniture.xml");
            }
            
        }

        public void LoadFurnitureXML()
        {
            myXML.Load("Assets/Sprites - Demo/Resources/GameData/Furniture.xml");
        }

        public int GetTotalFurniture()
        {
            return int.Parse(myXML.DocumentElement.Attributes[0].Value);
        }

        public string[] GetFurnitureNames
        {
            get
            {
                // Slot i-1 gets the element name of ID i; names keep SPACEPARSED in place of
                // spaces, and an ID with no element yields the root's name.
                string[] names = new string[GetTotalFurniture()];
                for(int i = 1;i<names.Length+1;i++)
                {
                    names.SetValue(GetFurnitureNodeByID(i).Name,i-1);
                }
                return names;
            }
        }

        /// <summary>
        /// Returns the furniture node based on the id. Returns the document element if the furniture does not exist. 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public XmlNode GetFurnitureNodeByID(int id)
        {
            // The first attribute is parsed before its name is checked, so every child of the root
            // needs a numeric first attribute; with no match the root itself is returned, not
            // null.
            foreach (XmlNode nodeInQuestion in myXML.DocumentElement)
            {
                if (int.Parse(nodeInQuestion.Attributes[0].Value) == id && nodeInQuestion.Attributes[0].Name == "ID" && nodeInQuestion.Name != "Furniture")
                {
                    return nodeInQuestion;
                }
            }
            Debug.Log("Returning DOc");
            return myXML.DocumentElement; //If the furniture was not found return the document element
        }

        private void SetFunitureId(XmlNode node)
        {
            string lastItemID;
            string nextID;
            // The new ID is the previous sibling's first attribute plus one, or 1 for the first
            // child: after ID 3 the node gets 4 and Total becomes 4. The node has no other
            // attributes, so ID lands at Attributes[0], where the lookup expects it.
            if (node.PreviousSibling != null)
            {
                lastItemID = node.PreviousSibling.Attributes[0].Value;
                nextID = (int.Parse(lastItemID) + 1).ToString();
                AddAttribute(node, "ID", nextID); //if the previousNode exists then increment that attribute
            }
            else
            {
                nextID = "1";
                AddAttribute(node, "ID", nextID);
            }

            SetTotalFurniture(int.Parse(nextID));

        }

        private void SetTotalFurniture(int totalfurniture)
        {
            myXML.DocumentElement.Attributes[0].Value = totalfurniture.ToString();
        }

        public Furniture GetFurnitureByID(int id)
        {
            Furniture furniture = new Furniture();
            // With Total 4, IDs 0 and 5 both give null.
            if (id>GetTotalFurniture() || id <=0)
            {//Check to see if the id is out of range of the current items. 
                return null;
            }
            
            XmlNode localNode = GetFurnitureNodeByID(id);
            if (localNode.Name.Contains(SPACEPARSED))
            {
                furniture._setPeiceName = localNode.Name.Replace(SPACEPARSED, " ");
            }
            else
            {
                furniture._setPeiceName = localNode.Name;
            }
            XmlNode IncreasedStats = FindNode(localNode, "IncreasedStats");
            // Stats are set only when at least one attribute exists, so a piece with none keeps
            // what the new Furniture starts with.
            if (IncreasedStats.Attributes.Count > 0)
            {
                string[] stats = new string[IncreasedStats.Attributes.Count];
                float[] amount = new float[stats.Length];
                for (int i = 0; i < IncreasedStats.Attributes.Count; i++)
                {
                    //stat names
                    stats[i] = IncreasedStats.Attributes[i].Name;
                    // Written and parsed in the invariant culture, whatever the current culture.
                    amount[i] = float.Parse(IncreasedStats.Attributes[i].Value, System.Globalization.CultureInfo.InvariantCulture);
                }
                furniture.SetStatsToIncrease(stats, amount);
            }

            XmlNode DecreasedStats = FindNode(localNode, "DecreasedStats");
            if (DecreasedStats.Attributes.Count > 0)
            {
                string[] stats = new string[DecreasedStats.Attributes.Count];
                float[] amount = new float[stats.Length];
                for (int i = 0; i < DecreasedStats.Attributes.Count; i++)
                {
                    //stat names
                    stats[i] = DecreasedStats.Attributes[i].Name;
                    amount[i] = float.Parse(DecreasedStats.Attributes[i].Value, System.Globalization.CultureInfo.InvariantCulture);
                }
                furniture.SetStatsToDecrease(stats, amount);
            }

            XmlNode AbilityNode = FindNode(localNode, "Ability");
            // AddFurniture always writes the ability ID as the first attribute of Ability.
            if (AbilityNode.Attributes[0].Value != null)
            {
                furniture.AbilityID = int.Parse(AbilityNode.Attributes[0].Value);
            }

            return furniture;
        }

    }
}
