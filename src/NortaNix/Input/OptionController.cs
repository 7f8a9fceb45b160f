/*
 * Keeps a list of Options and the index of the highlighted one, starting at -1 for none, and moves
 * the highlight with wrap-around. Each move clears Selected on the old option and sets it on the
 * new one, so each change reaches the options' targets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NortaNix.Input
{
    [Serializable]
    public class OptionController
    {
        [SerializeField]
        private List<Option> options = new List<Option>();
        private int currentOption = -1;


        /// <summary>
        /// Needs at least one option. From -1 the first call selects 0; with three options, index 2
        /// wraps to 0.
        /// </summary>
        public void NextOption()
        {

            if (currentOption + 1 < options.Count)
            {
                if (currentOption != -1)
                {
                    options[currentOption].Selected = false;
                }

                currentOption++;
            }
            else if (currentOption + 1 >= options.Count)
            {
                options[currentOption].Selected = false;
                currentOption = 0;
            }

            options[currentOption].Selected = true;
        }

        /// <summary>
        /// From index 0 or from -1 the highlight wraps to the last option; otherwise it steps down
        /// by one, for example from 2 to 1.
        /// </summary>
        public void PreviousOption()
        {

            if (currentOption - 1 >= 0)
            {
                if (currentOption != -1)
                {
                    options[currentOption].Selected = false;
                    currentOption--;
                    options[currentOption].Selected = true;
                }
                else
                {
                    currentOption = options.Count - 1;
                    options[currentOption].Selected = true;
                }
                
            }
            else if (currentOption - 1 < 0)
            {
                if (currentOption != -1)
                {
                    options[currentOption].Selected = false;
                }
                currentOption = options.Count - 1;
                options[currentOption].Selected = true;
            }

        }

        /// <summary>
        /// Returns a new array, so adding to it does not change the controller's list.
        /// </summary>
        public Option[] GetOption
        {
            get { return options.ToArray(); }
        }

        public void AddOption(Option o)
        {
            options.Add(o);
        }

        public int CurrentOption
        {
            get { return currentOption; }
        }
    }
}
