/*
 * Stores useable abilities in UseableAbilities.xml under Assets/XMLDATA, one element per ability
 * named after it with spaces as SPACEPARSED. Each element holds one AbilityInfo child plus a
 * DebuffInfo, BuffInfo or EffectInfo child for each debuff, buff and effect. The root's first
 * attribute is Total, and each ability's first attribute is its ID, one above the previous
 * sibling's. The constructor loads the file, AddAbility appends or updates and saves it, and
 * GetUseableAbilityByID rebuilds a UseableAbility from an ID.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using NortaNix.RPG;
using NortaNix.Battle;

namespace MeldaNorXML
{
    public class UseableAbilityXml : XMLBase
    {
        /// <summary>
        /// Any load failure propagates out of the constructor.
        /// </summary>
        public UseableAbilityXml()
        {
            LoadAbilitiesXML();
        }

        public void AddAbility(UseableAbility ability)
        {
            if (myXML.DocumentElement.Attributes.Count == 0)
            {
                AddAttribute(myXML.DocumentElement, "Total", "0");
            }

            // Rewrites the caller's abilityName in place to the stored form.
            if (ability.abilityName.Contains(" "))
            {
                ability.abilityName = ability.abilityName.Replace(" ", XMLBase.SPACEPARSED);
            }

            // A match anywhere in the tree counts as an existing ability and sends it to the
            // update path below.
            XmlNode prev = FindNode(myXML.DocumentElement, ability.abilityName);
            if (prev == null)
            {
                prev = myXML.CreateElement(ability.abilityName);

                XmlNode abilityInfo = myXML.CreateElement("AbilityInfo");
                // One attribute per ability type in AbilityData's order; the update path relies on
                // that same order.
                for (int i = 0; i < AbilityData.GetAbilityTypes.Count; i++)
                {
                    string att = AbilityData.GetAbilityTypes[i];
                    AddAttribute(abilityInfo, att, ability.GetAbilityOptionByName(att));
                }
                prev.AppendChild(abilityInfo);

                // Each debuff, buff and effect gets its own child in list order, which
                // GetUseableAbilityByID follows when it rebuilds them by position.
                if (ability.Debuffs != null)
                {
                    foreach (Debuff d in ability.Debuffs)
                    {
                        XmlNode debuffInfo = myXML.CreateElement("DebuffInfo");
                        for (int i = 0; i < AbilityData.GetDebuffOptions.Count; i++)
                        {
                            string att = AbilityData.GetDebuffOptions[i];
                            AddAttribute(debuffInfo, att, d.GetDebuffOptionByName(att));
                        }
                        prev.AppendChild(debuffInfo);
                    }
                }
                if (ability.Buffs != null)
                {
                    foreach (Buff b in ability.Buffs)
                    {
                        XmlNode buffInfo = myXML.CreateElement("BuffInfo");
                        for (int i = 0; i < AbilityData.GetBuffOptions.Count; i++)
                        {
                            string att = AbilityData.GetBuffOptions[i];
                            AddAttribute(buffInfo, att, b.GetbuffOptionByName(att));
                        }
                        prev.AppendChild(buffInfo);
                    }
                }

                if (ability.Effects != null)
                {
                    foreach (AbilityEffect e in ability.Effects)
                    {
                        XmlNode effectInfo = myXML.CreateElement("EffectInfo");
                        for (int i = 0; i < AbilityData.GetEffectOptions.Count; i++)
                        {
                            string att = AbilityData.GetEffectOptions[i];
                            AddAttribute(effectInfo, att, e.GetEffectOptionByName(att));
                        }
                        prev.AppendChild(effectInfo);
                    }
                }


                myXML.DocumentElement.AppendChild(prev);
                // ID must be added before EnergyCost so it is the element's first attribute, which
                // SetAbilityId, GetAbilityNodeByID and GetAbilityIDByname read as Attributes[0].
                SetAbilityId(prev);
                AddAttribute(prev, "EnergyCost", ability.EnergyCost.ToString());
            }

            else if (prev.FirstChild.Name == "AbilityInfo")
            {
                // For an existing ability only the AbilityInfo values are refreshed, each
                // attribute matched against the type name at the same position; its debuffs,
                // buffs, effects and EnergyCost stay as they were.
                prev = prev.FirstChild;
                for (int i = 0; i < prev.Attributes.Count; i++)
                {
                    string att = AbilityData.GetAbilityTypes[i];
                    if (prev.Attributes[i].Name == att)
                    {
                        prev.Attributes[i].Value = ability.GetAbilityOptionByName(att);
                    }
                }
            }

            // Saves to the path LoadAbilitiesXML reads.
            myXML.Save("Assets/XMLDATA/UseableAbilities.xml");
        }

        public int GetTotalAbilities()
        {
            return int.Parse(myXML.DocumentElement.Attributes[0].Value);
        }
        

        /// <summary>
        /// Parses each child's first attribute before checking that it is named ID, and returns the
        /// root element when no ID matches.
        /// </summary>
        public XmlNode GetAbilityNodeByID(int id)
        {
            foreach (XmlNode node in myXML.DocumentElement)
            {
                if ((int.Parse(node.Attributes[0].Value) == id) && node.Attributes[0].Name == "ID" && node.Name != "UseableAb" +
                    "ilitys")
                {
                    return node;
                }
            }

            return myXML.DocumentElement;
        }

        /// <summary>
        /// Compares names exactly, without converting spaces; the root element is returned when
        /// nothing matches.
        /// </summary>
        public XmlNode GetAbilityByName(string name)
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

        /// <summary>
        /// Exact name match with spaces not converted; -1 when no ability has the name.
        /// </summary>
        public int GetAbilityIDByname(string name)
        {
            foreach (XmlNode node in myXML.DocumentElement)
            {
                if (node.Name == name)
                {
                    return int.Parse(node.Attributes[0].Value);
                }
            }

            return -1;
        }

        public string[] GetAbilityNames
        {
            get
            {
                // Sized Total plus one so the index equals the ID, leaving slot 0 null. With Total
                // 3 the array holds null, then the names of IDs 1, 2 and 3.
                string[] temp = new string[GetTotalAbilities() + 1];

                for (int i = 1; i < temp.Length; i++)
				{
					temp.SetValue(GetAbilityNodeByID(i).Name, i);
				}

                return temp;
            }
        }

        

        /// <summary>
        /// Call after appending: the ID is the previous sibling's first attribute plus one, or 1
        /// for the first ability, and Total is set to match, so a previous ID of 7 gives 8 and
        /// Total 8.
        /// </summary>
        void SetAbilityId(XmlNode node)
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

            SetMaxAbilities(int.Parse(id));
        }

        /// <summary>
        /// Writes the root's first attribute, the value GetTotalAbilities reads.
        /// </summary>
        void SetMaxAbilities(int totalAbilities)
        {
            myXML.DocumentElement.Attributes[0].Value = totalAbilities.ToString();
        }

        public void LoadAbilitiesXML()
        {
            myXML.Load("Assets/XMLDATA/UseableAbilities.xml");
        }

        public UseableAbility GetUseableAbilityByID(int id)
        {
            UseableAbility loadInfo = new UseableAbility();
            

            // An ID of 0, which the characters store reads back for an empty furniture slot, or
            // any ID past Total returns a fresh UseableAbility.
            if (id > GetTotalAbilities() || id <= 0)
            {
                return loadInfo;
            }
            XmlNode temp = GetAbilityNodeByID(id);

            if (temp.Name.Contains(XMLBase.SPACEPARSED))
            {
                loadInfo.abilityName = temp.Name.Replace(XMLBase.SPACEPARSED, " ");
            }
            else
            {
                loadInfo.abilityName = temp.Name;
            }



            XmlNode abilityInfo = FindNode(temp, "AbilityInfo");

            // Ability options are set by attribute name through AbilityData.
            for (int i = 0; i < abilityInfo.Attributes.Count; i++)
            {
                AbilityData.SetTypeByName(loadInfo, abilityInfo.Attributes[i].Name, abilityInfo.Attributes[i].Value);
            }

            List<XmlNode> nodeDebuffs = new List<XmlNode>();

            // The first pass adds one Debuff per DebuffInfo child and remembers the node; the
            // second pass fills loadInfo.Debuffs by position in that same document order. Buffs
            // and effects follow the same two passes.
            foreach (XmlNode n in temp.ChildNodes)
            {
                if (n.Name == "DebuffInfo")
                {
                    loadInfo.AddDebuff(new Debuff(loadInfo));
                    nodeDebuffs.Add(n);
                }
            }

            int debuffIndex = 0;
            foreach (XmlNode n in nodeDebuffs)
            {
                for (int i = 0; i < n.Attributes.Count; i++)
                {
                    AbilityData.SetDebuffTypeByName(loadInfo.Debuffs[debuffIndex], n.Attributes[i].Name, n.Attributes[i].Value);
                }
                debuffIndex++;
            }
           
            List<XmlNode> nodeBuffs = new List<XmlNode>();
            foreach (XmlNode n in temp.ChildNodes)
            {
                if (n.Name == "BuffInfo")
                {
                    loadInfo.AddBuff(new Buff(loadInfo));
                    nodeBuffs.Add(n);
                }
            }

            int buffIndex = 0;
            foreach (XmlNode n in nodeBuffs)
            {
                for (int i = 0; i < n.Attributes.Count; i++)
                {
                    AbilityData.SetBuffOptionByName(loadInfo.Buffs[buffIndex], n.Attributes[i].Name, n.Attributes[i].Value);
                }
                buffIndex++;
            }


            List<XmlNode> nodeEffects = new List<XmlNode>();
            foreach (XmlNode n in temp.ChildNodes)
            {
                if (n.Name == "EffectInfo")
                {
                    loadInfo.AddEffect(new AbilityEffect(loadInfo));
                    nodeEffects.Add(n);
                }
            }

            int effectIndex = 0;
            foreach (XmlNode n in nodeEffects)
            {
                for (int i = 0; i < n.Attributes.Count; i++)
                {
                    AbilityData.SetEffectTypeByName(loadInfo.Effects[effectIndex], n.Attributes[i].Name, n.Attributes[i].Value);
                }
                effectIndex++;
            }

            return loadInfo;
        }
    }
}
