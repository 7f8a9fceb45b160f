/*
 * Creates a new document by loading the Scenario template and saving it as XMLDocs/docName.xml.
 */
using UnityEngine;


namespace MeldaNorXML
{
    public class NewXML : XMLBase
    {
        public void New(string docName)
        {
            myXML.Load("Assets/Resources/XMLTemplates/Scenario.xml");
            myXML.Save("Assets/Resources/XMLDocs/" + docName + ".xml");
        }
    }
}
