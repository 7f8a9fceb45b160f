using UnityEngine;
using System.Collections.Generic;

namespace NortaNix.RPG
{
    /// <summary>
    /// The option class helps the menu navigation
    /// </summary>
    [System.Serializable]
    public class Option
    {
        private bool selected;

        public GameObject messagee;
        public string message = string.Empty;
        public string selectedMessage = string.Empty;
        public string activateMessage = string.Empty;

        /// <summary>
        /// Called when a selection state change happens
        /// </summary>
        void OnSelected()
        {
            List<string> outgoingData = new List<string>();
            outgoingData.Add(message);
            outgoingData.Add(selected.ToString());
            // Sends the message text and the new selected state, as "True" or "False", in one
            // string array. Throws if messagee is null, because only InvokeAction checks for null.
            messagee.SendMessage(selectedMessage, outgoingData.ToArray());
        }

        /// <summary>
        /// Called when option is selected
        /// </summary>
        void OnActivate()
        {
            // Sends activateMessage with the message text as its argument.
            messagee.SendMessage(activateMessage, message);
        }

        /// <summary>
        /// Called when option is being executed
        /// </summary>
        public void InvokeAction()
        {
            if (messagee != null)
            {
                // The message text is the method name called on messagee, which must have a method
                // with that name.
                messagee.SendMessage(message);
            }
        }

        /// <summary>
        /// Called when any of the options change their selection state
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set 
            { 
                // Every assignment sends the notification, even if the value does not change.
                selected = value; 
                OnSelected(); 
            }
        }

        public bool Activate
        {
            // The value written is ignored; writing either true or false fires activation.
            set { OnActivate(); }
        }
    }
}
