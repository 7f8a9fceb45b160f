/*
 * Stores characters in an XML file under the game's data folder, one element per character named
 * after it with spaces turned into SPACEPARSED, holding StatInfo, LevelProgressionInfo and
 * FurnitureInfo children. The root's first attribute is a running Total, and each character's
 * first attribute is an ID one above its previous sibling's. AddCharacter assigns that ID after
 * appending, and the ID lookups and GetPixelWalkerByID read it back. Loading happens once in the
 * constructor, and each AddCharacter writes the whole document back to the same file.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Globalization;
using NortaNix.RPG;
using NortaNix.Battle;


namespace MeldaNorXML
{
    public class CharactersXML : XMLBase
    {
        public CharactersXML()
        {
            LoadCharactersXML();
        }

        void LoadCharactersXML()
        {
            try
            {
                myXML.Load(Application.dataPath + "/XMLDATA/Characters.xml");
            }
            catch (System.Exception e)
            {
                // Makes the folder that load reads from and save writes to, and starts an empty
                // store with a total of 0.
                Directory.CreateDirectory(Application.dataPath + "/XMLDATA/");
                myXML.LoadXml("<Characters Total=\"0\" />");
                UnityEngine.Debug.LogException(e);
            }
        }
        
        /// <summary>
        /// Must run after the node is appended, since the ID comes from the previous sibling's
        /// first attribute: a previous ID of 4 gives 5, and Total becomes 5 too.
        /// </summary>
        void SetCharacterId(XmlNode node)
        {
            string prevID;
            string id;

            //Last node.
            if (node.PreviousSibling != null)
            {
                prevID = node.PreviousSibling.Attributes[0].Value;
                id = ((int.Parse(prevID) + 1)).ToString();

                AddAttribute(node, "ID", id);
            }

            //First node.
            else
            {
                id = "1";
                AddAttribute(node, "ID", id);
            }

            SetTotalCharacters(int.Parse(id));
        }

        /// <summary>
        /// Writes the root's first attribute, the slot GetTotalCharacters reads.
        /// </summary>
        void SetTotalCharacters(int p)
        {
            myXML.DocumentElement.Attributes[0].Value = p.ToString();
        }

        /// <summary>
        /// Converts spaces the way AddCharacter stores names, then returns the first matching
        /// element's ID, or -1 when none matches.
        /// </summary>
        public int GetCharacterIdByName(string n)
        {
            if (n.Contains(" "))
            {
                n = n.Replace(" ", XMLBase.SPACEPARSED);
            }

            foreach (XmlNode node in myXML.DocumentElement)
            {
                if (node.Name == n)
                {
                    return int.Parse(node.Attributes[0].Value);
                }
            }

            return -1;
        }

        /// <summary>
        /// Matches the stored name exactly, without converting spaces, and returns the root element
        /// when nothing matches.
        /// </summary>
        public XmlNode GetCharacterByName(string name)
        {
            foreach (XmlNode node in myXML.DocumentElement)
            {
                if (node.Name == name)
                {
                    return node;
                }
            }

            return myXML.DocumentElement;
        }

        public string[] GetCharacterNames
        {
            get
            {
                // One slot per ID from 1 to Total, filled at index ID minus one: with Total 3, IDs
                // 1, 2 and 3 land in slots 0, 1 and 2. Names keep their SPACEPARSED characters.
                string[] temp = new string[GetTotalCharacters()];

                for (int i = 1; i < temp.Length + 1; i++)	
                {
                    temp.SetValue(GetCharacterNodeByID(i).Name, i-1);
                }

                return temp;
            }
        }

        public XmlNode GetCharacterNodeByID(int id)
        {
            foreach (XmlNode node in myXML.DocumentElement)
            {
                // Parses each child's first attribute as an integer before the name checks run;
                // with no match the root element is returned, so GetCharacterNames would then
                // record the root's name.
                if ((int.Parse(node.Attributes[0].Value) == id) && node.Attributes[0].Name == "ID" && node.Name != "Charac" +
                    "ters")
                {
                    return node;
                }
            }

            return myXML.DocumentElement;
        }

        public int GetTotalCharacters()
        {
            return int.Parse(myXML.DocumentElement.Attributes[0].Value);
        }

        public void AddCharacter(PixelWalker character)
        {
            // A root with no attributes gets Total here, so SetTotalCharacters and
            // GetTotalCharacters have a first attribute to use.
            if (myXML.DocumentElement.Attributes.Count == 0)
            {
                AddAttribute(myXML.DocumentElement, "Total", "0");
            }

            // Rewrites the caller's CharacterName in place, so the passed PixelWalker keeps the
            // SPACEPARSED form afterwards.
            if (character.CharacterName.Contains(" "))
            {
                character.CharacterName = character.CharacterName.Replace(" ", XMLBase.SPACEPARSED);
            }

            // A node with this name anywhere in the document counts as present; then nothing is
            // added, though the file is still saved.
            XmlNode prev = FindNode(myXML.DocumentElement, character.CharacterName);
            if (prev == null)
            {
                prev = myXML.CreateElement(character.CharacterName);

                XmlNode statInfo = myXML.CreateElement("StatInfo");
                // Every stat named in StatData becomes an attribute, written with the invariant
                // culture so decimal points read back the same under any locale.
                for (int i = 0; i < StatData.GetStatNames.Count; i++)
                {
                    string stat = StatData.GetStatNames[i];
                    AddAttribute(statInfo, stat, character.CharacterStats.GetStatByName(stat).ToString(CultureInfo.InvariantCulture));
                }
                prev.AppendChild(statInfo);


                XmlNode levelProg = myXML.CreateElement("LevelProgressionInfo");
                // Written in the order CurrentLevel, CurrentExp, XPNeeded, which
                // GetPixelWalkerByID reads back by position 0, 1 and 2.
                AddAttribute(levelProg, "CurrentLevel", character.LevelProgress.Currentlevel.ToString(CultureInfo.InvariantCulture));
                AddAttribute(levelProg, "CurrentExp", character.LevelProgress.GetCurrentXP.ToString(CultureInfo.InvariantCulture));
                AddAttribute(levelProg, "XPNeeded", character.LevelProgress.GetXpUntilLevelUp.ToString(CultureInfo.InvariantCulture));
                prev.AppendChild(levelProg);

                XmlNode fID = myXML.CreateElement("FurnitureInfo");
                for (int i = 0; i < character.FurnitureID.Length; i++)
                {
                    string id = string.Empty;

                    // A furniture ID of 0 is stored as -1; the slots become attributes ID_0, ID_1
                    // and so on.
                    if (character.FurnitureID[i] == 0)
                    {
                        id = "-1";
                    }
                    else
                    {
                        id = character.FurnitureID[i].ToString();
                    }

                    AddAttribute(fID, "ID_" + i.ToString(), id);
                }
                prev.AppendChild(fID);

                myXML.DocumentElement.AppendChild(prev);
                SetCharacterId(prev);
            }

            // Saves to the path LoadCharactersXML reads, so the next load sees this write.
            myXML.Save(Application.dataPath + "/XMLDATA/Characters.xml");
        }

        public PixelWalker GetPixelWalkerByID(int id)
        {
            PixelWalker loadInformation = new PixelWalker();
            
            // IDs outside 1 to Total give back a fresh PixelWalker without reading the document.
            if (id > GetTotalCharacters() || id <= 0)
            {
                return loadInformation;
            }

            XmlNode temp = GetCharacterNodeByID(id);

            // Turns SPACEPARSED back into spaces, undoing AddCharacter's encoding.
            if (temp.Name.Contains(XMLBase.SPACEPARSED))
            {
                loadInformation.CharacterName = temp.Name.Replace(XMLBase.SPACEPARSED, " ");
            }
            else
            {
                loadInformation.CharacterName = temp.Name;
            }

            XmlNode statInfo = FindNode(temp, "StatInfo");

            // Each StatInfo attribute is applied by its name, so their order does not matter here.
            for (int i = 0; i < statInfo.Attributes.Count; i++)
            {
                loadInformation.CharacterStats.SetStat(statInfo.Attributes[i].Name, float.Parse(statInfo.Attributes[i].Value, CultureInfo.InvariantCulture));
            }

            XmlNode levelProg = FindNode(temp, "LevelProgressionInfo");
            loadInformation.LevelProgress.Currentlevel = float.Parse(levelProg.Attributes[0].Value, CultureInfo.InvariantCulture);
            loadInformation.LevelProgress.SetCurrentXP = float.Parse(levelProg.Attributes[1].Value, CultureInfo.InvariantCulture);
            loadInformation.LevelProgress.SetXpUntilLevelUp = float.Parse(levelProg.Attributes[2].Value, CultureInfo.InvariantCulture);

            XmlNode fID = FindNode(temp, "FurnitureInfo");
            for (int i = 0; i < fID.Attributes.Count; i++)
            {
                // A stored -1 is an empty slot and reads back as 0, as AddCharacter wrote it.
                int furnitureID = int.Parse(fID.Attributes[i].Value);
                loadInformation.FurnitureID[i] = furnitureID == -1 ? 0 : furnitureID;
            }

            return loadInformation;
        }

    }
}
