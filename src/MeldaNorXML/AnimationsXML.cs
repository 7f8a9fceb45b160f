using System.Linq;
using System.Xml;
using NortaNix;
using NortaNix.RPG;
using UnityEngine;


namespace MeldaNorXML
{
    /// <summary>
    /// Keeps animation sets in AnimationSets.xml, numbered and totalled in the same way as
    /// furniture.
    /// </summary>
    public class AnimationsXML : XMLBase
    {
        public AnimationsXML()
        {
            LoadAnimationsXML();
        }
        
        
        public void AddSpriteSheet(CharacterAnimationSet set)
        {

            //so if there is no attribute in the document element, add one.
            if (myXML.DocumentElement.Attributes.Count == 0)
            {
                AddAttribute(myXML.DocumentElement, "Total", "0");
            }
            //copy the animation set, replacing spaces in its name.
            CharacterAnimationSet storedSet = new CharacterAnimationSet();
            // Spaces become SPACEPARSED, so the name can be used as an element name.
            storedSet.AnimationSetName = set.AnimationSetName.Contains(" ")
                ? set.AnimationSetName.Replace(" ",SPACEPARSED)
                : set.AnimationSetName;
            storedSet.AnimationSetType = set.AnimationSetType;
            // Copies the reference to the frame list, not the contents.
            storedSet.AnimationFrameLocations = set.AnimationFrameLocations;

            XmlNode node = FindNode(myXML.DocumentElement, storedSet.AnimationSetName);
            //in the document element, try to find a node with the sprite sheet name.
            if (node == null)
            {
                //if it doesnt exist, create a new node with this item name 
                node = myXML.CreateElement(storedSet.AnimationSetName);
                XmlNode setType = myXML.CreateElement("AnimationSetType");
                AddAttribute(setType,"AnimationSetType",storedSet.AnimationSetType.ToString());
                node.AppendChild(setType);
                //then create a child node that represents the layout of the animation frames
                XmlNode animationLocationsNode = myXML.CreateElement("AnimationLocations");
                // The frame list at index i is named after InBattleAnimation value i, so the list
                // may hold at most nine entries.
                string[]names = System.Enum.GetNames(typeof(InBattleAnimation));

                for (int i = 0; i < storedSet.AnimationFrameLocations.Count; i++)
                {
                  
                    int lenght = storedSet.AnimationFrameLocations[i].Length;
                    string[] frames = new string[lenght];
                    for(int j = 0;j<lenght;j++)
                    {
                        frames[j] = storedSet.AnimationFrameLocations[i][j].ToString();
                    }
                    // Frames are stored as one comma-separated attribute. For example, frames 0, 1
                    // and 2 become "0,1,2".
                    AddAttribute(animationLocationsNode, names[i], string.Join(",",frames));
                }
                node.AppendChild(animationLocationsNode);
                myXML.DocumentElement.AppendChild(node);
                // Must run after appending, because the ID comes from the previous sibling.
                SetAnimationSetId(node); //update all the ids with the new total if needed.
                myXML.Save("Assets/Sprites - Demo/Resources/GameData/AnimationSets.xml");
            }
        }


        private void LoadAnimationsXML()
        {
            myXML.Load("Assets/Sprites - Demo/Resources/GameData/AnimationSets.xml");
        }

        public int GetTotalAnimationSets()
        {
            return int.Parse(myXML.DocumentElement.Attributes[0].Value);
        }

        public string[] GetAnimationSetNames
        {
            get
            {
                string[] names = new string[GetTotalAnimationSets()];
                for (int i = 1; i < names.Length + 1; i++)
                {
                    names.SetValue(GetAnimationSetNodeById(i).Name, i - 1);
                }
                return names;
            }
        }

        /// <summary>
        /// Returns the animation set node based on the id. Returns the document element if the set does not exist. 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public XmlNode GetAnimationSetNodeById(int id)
        {
            foreach (XmlNode nodeInQuestion in myXML.DocumentElement)
            {
                // The first attribute must be a numeric "ID", otherwise parsing throws.
                if (int.Parse(nodeInQuestion.Attributes[0].Value) == id && nodeInQuestion.Attributes[0].Name == "ID" &&
                    nodeInQuestion.Name != "SpriteSheets")
                {
                    return nodeInQuestion;
                }
            }
            Debug.Log("Returning DOc");
            return myXML.DocumentElement; //If the set was not found return the document element
        }

        private void SetAnimationSetId(XmlNode node)
        {
            string lastItemID;
            string nextID;
            if(node.PreviousSibling != null)
            {
                lastItemID = node.PreviousSibling.Attributes[0].Value;
                nextID = (int.Parse(lastItemID) + 1).ToString();
                AddAttribute(node, "ID",nextID);//if the previousNode exists then increment that attribute
            }
            else {
                nextID = "1";
                AddAttribute(node, "ID", nextID);
            }
           
            // Sets the total to the new ID.
            SetTotalSpriteSheets(int.Parse(nextID));
      
        }

        private void SetTotalSpriteSheets(int p)
        {
            myXML.DocumentElement.Attributes[0].Value = p.ToString();
        }
        
        /// <summary>
        /// Returns null for ids outside 1 to the total, else the set's name, type and frame lists.
        /// </summary>
        public CharacterAnimationSet GetCharacterAnimationSetByID(int id)
        {
            CharacterAnimationSet characterSheet = new CharacterAnimationSet();
            if (id > GetTotalAnimationSets() || id <= 0)
            {//Check to see if the id is out of range of the current items. 
                return null;
            }
            XmlNode localNode = GetAnimationSetNodeById(id);
            // Reverses the space replacement made in AddSpriteSheet.
            characterSheet.AnimationSetName = localNode.Name.Contains(SPACEPARSED) ? localNode.Name.Replace(SPACEPARSED, " ") : localNode.Name;
            characterSheet.AnimationSetType = (AnimationSet)System.Enum.Parse(typeof(AnimationSet), localNode["AnimationSetType"].Attributes["AnimationSetType"].Value);
            // Each stored list goes back to the index of its InBattleAnimation name, as AddSpriteSheet wrote it.
            string[] names = System.Enum.GetNames(typeof(InBattleAnimation));
            foreach (XmlAttribute frames in localNode["AnimationLocations"].Attributes)
            {
                characterSheet.AnimationFrameLocations[System.Array.IndexOf(names, frames.Name)] = frames.Value.Split(',').Select(int.Parse).ToArray();
            }
            return characterSheet;
        }
    }
}
