using UnityEngine;
using System.Collections.Generic;
namespace NortaNix.RPG
{
	[System.Serializable]
    public class CharacterAnimationSet
    {
        #region private vars
        private AnimationSet _animationSetType;
        
        private List<int[]>  _animationFrameIndex;
        
        private string _animationSetName = "New Animation Set";
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="NortaNix.RPG.CharacterAnimationSet"/> class.
        /// </summary>
        public CharacterAnimationSet()
        {
            _animationFrameIndex = new List<int[]>();
            // Nine frame lists of ten ints each. GetAnmiationFramesBySet maps enum position to
            // list index, so InBattleAnimation should have at most 9 names.
            for (int i = 0; i < 9; i++)
            {
                _animationFrameIndex.Add(new int[10]);
            }
        }
        #endregion
        /// <summary>
        /// Returns the sprite sheet. </summary>
        /// <returns>The sprite sheet corresponding to the name of the animation set </returns>
        public Texture2D GetSpriteSheet()
        {
            // Loads from a Resources folder by the set's name, so renaming the set changes which
            // sheet is loaded. Returns null if no Texture2D exists at that path.
            return Resources.Load(_animationSetName) as Texture2D;
        }
        #region property methods
        /// <summary>
        /// Gets or sets the name of the animation set.
        /// </summary>
        /// <value>The name of the animation set.</value>
        public string AnimationSetName{
            get{
                return _animationSetName;
            }
            set{
                // A null name is ignored, so the name is never null.
                if(value != null)
                {
                    _animationSetName = value;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the animation frame locations.
        /// </summary>
        /// <value>The animation frame locations.</value>
        public List<int[]> AnimationFrameLocations
        {
            get{
                return _animationFrameIndex;
            }
            set
            {
                _animationFrameIndex = value;
            }
        }
        
        /// <summary>
        /// Gets the anmiation frames by set.
        /// </summary>
        /// <returns>The anmiation frames by set.</returns>
        /// <param name='type'> The Type of animation </param>
        public int[] GetAnmiationFramesBySet(InBattleAnimation type)
        {
            // Matches by name position in the enum, so reordering the InBattleAnimation members
            // changes which frame list each one gets.
            for(int i = 0; i < System.Enum.GetNames(typeof(InBattleAnimation)).Length; i++)
            {
                if(type.ToString() == System.Enum.GetNames(typeof(InBattleAnimation))[i])
                {
                    return _animationFrameIndex[i];
                }
            }
            // Returns null when no name matches. The loop covers every defined name, so this
            // happens only for an undefined numeric value.
            return null;
        }
        
        /// <summary>
        /// Gets the animation speed. The faster the speed: the lower the float
        /// </summary>
        /// <returns>The animation speed.</returns>
        public float GetAnimationSpeed()
        {
            // A fixed per-frame delay in seconds, whatever the set.
            return 0.05f;
        }
        
        /// <summary>
        /// Gets or sets the animation set type.
        /// </summary>
        /// <value>The type of the animation set.</value>
        public AnimationSet AnimationSetType{
            get{
                return _animationSetType;
            }
            set{
                if(value != _animationSetType)
                {
                    _animationSetType = value;
                }
            }
        }
        #endregion
    }
}
