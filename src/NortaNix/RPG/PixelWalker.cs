using UnityEngine;
using NortaNix.Battle;
using MeldaNorXML;

namespace NortaNix.RPG
{
    /// <summary>
    /// Pixel walker.
    /// </summary>
    [System.Serializable]
    public class PixelWalker
    {
        /// <summary>
        /// Stats, level progress, the 8 furniture IDs and the 3 animation slots are created in the
        /// constructor. Furniture and abilities are filled in only when first read.
        /// </summary>
        private PsiBaseStats _stats;
        private LevelProgression _levelProgress;
        
        private Texture2D[] _animationSets;
        private Furniture[] _furnitureSet;
        private int[] _furnitureId;
        private Buff[] _currentBuffs;
        private Debuff[] _currentDebuffs;
        private UseableAbility[] _abilities;

        protected string _name = "New Character";
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NortaNix.RPG.PixelWalker"/> class.
        /// </summary>
        public PixelWalker()
        {
            _levelProgress = new LevelProgression();
            _stats = new PsiBaseStats();
            _furnitureId = new int[8];
            // Gives the stats a back reference so VIGOR can divide by this character's level.
            _stats.SetPixelWalker(this);
            _animationSets = new Texture2D[3];
        }
        
        /// <summary>
        /// Loads the furniture from the xml db.
        /// </summary>
        /// <returns>The furniture.</returns>
        private Furniture[] LoadFurniture()
        {
            FurnitureXML furnitureXML = new FurnitureXML();
            // Fills one furniture entry per ID. It writes into _furnitureSet, so the Furniture
            // getter must create that array before calling.
            for(int i = 0; i < FurnitureID.Length; i++)
            {
                _furnitureSet[i] = furnitureXML.GetFurnitureByID(FurnitureID[i]);
            }

            // Returns through the getter. This is safe only because _furnitureSet is already
            // non-null at this point, so the getter does not load again.
            return Furniture;
        }
        
        /// <summary>
        /// Loads the abilities from the XML db.
        /// </summary>
        /// <returns>The abilities.</returns>
        private UseableAbility[] LoadAbilities()
        {
            UseableAbilityXml abilityXML = new UseableAbilityXml();
            for(int i = 0; i < _abilities.Length; i++ )
            {
                // Ability i comes from furniture slot i. Reading Furniture here may trigger the
                // furniture load first.
                _abilities[i] = abilityXML.GetUseableAbilityByID(Furniture[i].AbilityID);
            }

            return Abilities;


        }
        
        #region Accessors & Modifiers
        /// <summary>
        /// Gets or sets the current buffs.
        /// </summary>
        /// <value>The current buffs.</value>
        public Buff[] CurrentBuffs{
            get{
                if(_currentBuffs == null)
                {
                    // The getter creates a 20-slot array on first read, so callers never see null
                    // from it.
                    _currentBuffs = new Buff[20];
                }
                return _currentBuffs;
            }
            set{
                // This allocation is replaced on the next line, so assigning null leaves the field
                // null until the next read.
                if(_currentBuffs == null)
                {
                    _currentBuffs = new Buff[20];
                }
                _currentBuffs = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the current debuffs.
        /// </summary>
        /// <value>The current debuffs.</value>
        public Debuff[] CurrentDebuffs{
            get{
                if(_currentDebuffs == null)
                {
                    _currentDebuffs = new Debuff[20];
                }
                return _currentDebuffs;
            }
            set{
                if(_currentDebuffs == null)
                {
                    _currentDebuffs = new Debuff[20];
                }
                _currentDebuffs = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the name of the character.
        /// </summary>
        /// <value>The name of the character.</value>
        public string CharacterName{
            get{
                return _name;
            }
            set{
                _name = value;
            }
        }
        
        /// <summary>
        /// Gets the character stats.
        /// </summary>
        /// <value>The character stats.</value>
        public PsiBaseStats CharacterStats{
            get{
                return _stats;
            }
        }
        
        /// <summary>
        /// Gets the level progress.
        /// </summary>
        /// <value>The level progress.</value>
        public LevelProgression LevelProgress{
            get{
                return _levelProgress;
            }
        }
        
        /// <summary>
        /// Gets or sets the furniture.
        /// </summary>
        /// <value>The furniture.</value>
        public Furniture[] Furniture{
            get{
                if(_furnitureSet == null)
                {
                    _furnitureSet = new Furniture[8];
                    // If the load throws, the empty 8-slot array stays. Later reads then return it
                    // without trying again.
                    try
                    {
                        _furnitureSet = LoadFurniture();
                    }
                    catch
                    {

                    }

                }
                return _furnitureSet;
                
            }
            set{
                _furnitureSet = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the furniture identifier.
        /// </summary>
        /// <value>The furniture identifier.</value>
        public int[] FurnitureID{
            get{
                return _furnitureId;
            }
            set{
                _furnitureId = value;
            }
        }
        
        //Only loaded when called//
        /// <summary>
        /// Gets or sets the abilities.
        /// </summary>
        /// <value>The abilities.</value>
        public UseableAbility[] Abilities{
            get{
                if(_abilities == null)
                {
                    _abilities = new UseableAbility[8];
                    // If the load fails, the 8-slot array of null entries remains. The status
                    // window then shows "Empty" for those slots.
                    try
                    {
                        _abilities = LoadAbilities();
                    }
                    catch
                    {

                    }
                }
                return _abilities;
            }
            set{

                _abilities = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the over world animations.
        /// </summary>
        /// <value>The over world animations.</value>
        public Texture2D OverWorldAnimations{
            get{
                return _animationSets[0];
            }
            set{
                _animationSets[0] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the battle animations.
        /// </summary>
        /// <value>The battle animations.</value>
        public Texture2D BattleAnimations{
            get{
                return _animationSets[1];
            }
            set{
                _animationSets[1] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the speical animations.
        /// </summary>
        /// <value>The speical animations.</value>
        public Texture2D SpeicalAnimations{
            get{
                return _animationSets[2];
            }
            set{
                _animationSets[2] = value;
            }
        }
        
        /// <summary>
        /// Sets the animation set.
        /// </summary>
        /// <param name='aset'> Is an animation set to correspond with the animation </param>
        /// <param name='animation'> Data for the animations </param>
        public void SetAnimationSet(AnimationSet aset, Texture2D animation)
        {
            switch(aset)
            {
                case AnimationSet.OVERWORLD:
                    OverWorldAnimations = animation;
                    break;
                case AnimationSet.BATTLE:
                    BattleAnimations    = animation;
                    break;
                case AnimationSet.SPECIAL:
                    SpeicalAnimations   = animation;
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Gets the animation set.
        /// </summary>
        /// <returns> animation </returns>
        /// <param name='aset'> Decides which animation to return </param>
        public Texture2D GetAnimationSet(AnimationSet aset)
        {
            // A new texture is made only when aset matches no case. Every known case returns the
            // stored texture, which may be null.
            Texture2D temp = null;
            
            switch(aset)
            {
                case AnimationSet.OVERWORLD:
                    temp = OverWorldAnimations;
                    break;
                case AnimationSet.BATTLE:
                    temp = BattleAnimations;
                    break;
                case AnimationSet.SPECIAL:
                    temp = SpeicalAnimations;
                    break;
                default:
                    temp = new Texture2D(0,0);
                    break;
            }
            return temp;
        }
        #endregion
    }
}
