/*
 * A menu entry that reports to a target GameObject through SendMessage. Setting Selected calls
 * selectedMessage with the entry's message and new state as strings. Setting Activate calls
 * activateMessage with the message, and InvokeAction calls the method named by message itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NortaNix.Input
{
    [Serializable]
    public class Option
    {
        public GameObject messagee;
        public string message = string.Empty;
        public string selectedMessage = string.Empty;
        public string activateMessage = string.Empty;
        bool selected;


        void OnSelected()
        {
            List<string> temp = new List<string>();

            temp.Add(message);
            temp.Add(selected.ToString());

            messagee.SendMessage(selectedMessage, temp.ToArray());
        }

        void OnActivate()
        {
            messagee.SendMessage(activateMessage, message);
        }

        public void InvokeAction()
        {
            if (messagee != null)
            {
                messagee.SendMessage(message);
            }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; OnSelected(); }
        }

        public bool Activate
        {
            // Any assigned value triggers activation; the value itself is ignored.
            set { OnActivate(); }
        }
    }
}
