using UnityEngine;
using System.Collections;

using NortaNix;
/* Main Script to Handle the character's animationset in the
 * overworld and in battle
 */
public class Character2DAnimationSet : MonoBehaviour 
{
	public Base2DAnimationSet currentAnimationSet; // Create a current AnimationSet
	/// <summary>
	/// -1 means unassigned. When both indexes are -1, states are not pulled from the parties.
	/// </summary>
	public int characterIndex = -1 ; // Asign it a character index (byId Overworld :: Battle)
	public int enemyIndex = -1;// Asign it a character index (byId Overworld :: Battle)
	
	/* Create a battleanimation set (instance) for this to reference */
	public BattleAnimationSet battleAnimations = new BattleAnimationSet();
	
	/* Create a overworld animation set (instance) for this to reference */
	public OverworldAnimationSet overworldAniamtion = new OverworldAnimationSet();
	
	public InBattleAnimation inbattleState; //Select an appriorate battle state
	public OverWoldAnimation overworldState;//Select an appropirate overworld state
	
	/* Set characters speed */
	public float fps = 0.12f;
	
	/* Initialize animation when awake which is FIRST entry call a script can make
	 * This is a complement to instancing a script entirely (When entering a scene or
	 * instantiated AFTER entering a scene (far different)
	 * 
	 * When complete set as current animation Set (to only REQUIRE Start call, otherwise
	 * other animation sets would wait until CALL on complete. THIS works because we replace
	 * all the uv of the renderer */
	public void Awake ()
	{
		// Both sets are built before battle becomes current, and the shared material's texture
		// scale is set from the battle set. Being shared, this changes every renderer that uses
		// the material.
		overworldAniamtion.InitAnimation();
		battleAnimations.InitAnimation();
		currentAnimationSet = battleAnimations;
		this.renderer.sharedMaterial.SetTextureScale ("_MainTex", currentAnimationSet.GetSize ());
	}
	
	/* second call we start updating the texture by calling this coroutine
         * this is done at start, rather than awake, to call it after the
         * system' classes have been initailaized */
	public void Start ()
	{
		// The coroutine starts in Start so the sets built in Awake and other objects' setup are
		// done first.
		StartCoroutine (UpdateTextures ());
	}
	
	/* Update the states if we know the character or enemy index.
         * This is done per physics call. */
	private void FixedUpdate ()
	{
		if (characterIndex == -1 && enemyIndex == -1)
			return; //No character or enemy  so can't assign
	
		switch (this.currentAnimationSet.AnimationSet) {
		case AnimationSet.BATTLE :
			if (characterIndex >= 0) {
				// Character index takes precedence over enemy index when both are set.
				inbattleState = GameManager.Party ().GetPartyMembers [characterIndex].battleState;
			} else if (enemyIndex >= 0) {
				inbattleState = GameManager.EnemyParty ().GetPartyMembers [enemyIndex].battleState;
			}
			break;
		case AnimationSet.OVERWORLD :
			if (characterIndex >= 0) {
				overworldState = GameManager.Party ().GetPartyMembers [characterIndex].overworldState;
			} else if (enemyIndex >= 0) {
				overworldState = GameManager.EnemyParty ().GetPartyMembers [enemyIndex].overworldState;
			}
			break;
		}
	}
	
	/* Coroutine to animate manual - by - spritesheet animation clips
*  Uses number of frames and skips to give the illusion of succesive
*  animation frames.
* 
* Number 2 offset frames are calculated regardless of texture size.
* Each animation frame set is different and animations can be spooled.
*/
	private IEnumerator UpdateTextures ()
	{
		// Loops for the object's life; frame is shared across clips and only reset when it passes
		// the current clip's length.
		while (true) {
			// Controlls apporiatre animations per animation State
			switch (this.currentAnimationSet.AnimationSet) {
					//Battle System 
				case AnimationSet.BATTLE:
					//foreach animation in the animationset get the animations
					//That are played perframe in battle
					foreach (BattleAnimation battleAnim in this.battleAnimations.GetBattleAnimations) {
						//If we find an animation we can play online
						//Otherwise we ignore other animations
						if (battleAnim.battleAnimation == this.inbattleState) {
							//Logic to play once or hold on last frame
							if (frame >= battleAnim.frames.Length) {
								frame = battleAnim.type == AnimPlayType.Hold ? battleAnim.frames.Length - 1 : 0;
								// Hold clips stay on their last frame and never reset the state. Other
								// clips hand control back to the default pose after their second
								// pass begins.
								if (battleAnim.startedPlaying && battleAnim.type != AnimPlayType.Hold) {
									battleAnim.startedPlaying = false;
									if (characterIndex >= 0) {
										GameManager.Party ().GetPartyMembers [characterIndex].battleState = GameManager.Party ().GetPartyMembers [characterIndex].defaultPose;
									} else if (enemyIndex >= 0) {
										GameManager.EnemyParty ().GetPartyMembers [enemyIndex].battleState = GameManager.EnemyParty ().GetPartyMembers [enemyIndex].defaultPose;
									}
								} else {
									battleAnim.startedPlaying = true;
								}
							}
							//Calculates the current over all sprite sheet index
							index = battleAnim.frames [frame];
							// Calculates the sheet that we need from a hit
							int sheet = battleAnimations.GetSpriteSheetIndex (index);
							//Logic to determine if we need to update the sprite sheet
							if (battleAnimations.currentSheet != sheet) {
								//Update all the necessasry information and renderer to present logic
								Vector2 columsRow = battleAnimations.SetupAnimationInfo (battleAnimations.battleSpriteSheets [sheet], battleAnimations.spriteSize);
								battleAnimations.columns = (int)columsRow.x;
								battleAnimations.rows = (int)columsRow.y;
								battleAnimations.currentSheet = sheet;
								this.renderer.sharedMaterial.SetTextureScale ("_MainTex", battleAnimations.GetSize ());
								this.renderer.sharedMaterial.mainTexture = battleAnimations.battleSpriteSheets [sheet];
							}
							//Calculate the texture offset from RATIO * TILE (column / row) arithmatic
							//Update renderer's  texture offsets
							Vector2 offset = new Vector2 ((float)(index / battleAnimations.rows) / battleAnimations.columns, (float)index / battleAnimations.rows - index / battleAnimations.rows);
							this.renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);
							// Renderer FPS (speed) for animation timing
							fps = battleAnim.speed;
						}
					}
					break;
					//Same is above, just for the overworld state
				case AnimationSet.OVERWORLD :
					try {
						foreach (OverworldAnimation overworldanim in this.overworldAniamtion.GetOverWorldAnimations) {
							if (overworldanim.overworldAnimation == this.overworldState) {
								if (frame >= overworldanim.frames.Length) {
									frame = overworldanim.type == AnimPlayType.Hold ? overworldanim.frames.Length - 1 : 0;
									if (overworldanim.startedPlaying && overworldanim.type != AnimPlayType.Hold) {
										overworldanim.startedPlaying = false;
										if (characterIndex >= 0) {
											GameManager.Party ().GetPartyMembers [characterIndex].overworldState = GameManager.Party ().GetPartyMembers [characterIndex].defaultOverworld;
										} else if (enemyIndex >= 0) {
											GameManager.EnemyParty ().GetPartyMembers [enemyIndex].overworldState = GameManager.EnemyParty ().GetPartyMembers [enemyIndex].defaultOverworld;
										}
									} else {
										overworldanim.startedPlaying = true;
									}
								}
								index = overworldanim.frames [frame];
								int sheet = overworldAniamtion.GetSpriteSheetIndex (index);
								if (overworldAniamtion.currentSheet != sheet) {
									Vector2 columsRow = overworldAniamtion.SetupAnimationInfo (overworldAniamtion.overworldSpriteSheets [sheet], overworldAniamtion.spriteSize);
									overworldAniamtion.columns = (int)columsRow.x;
									overworldAniamtion.rows = (int)columsRow.y;
									overworldAniamtion.currentSheet = sheet;
									this.renderer.sharedMaterial.SetTextureScale ("_MainTex", overworldAniamtion.GetSize ());
									this.renderer.sharedMaterial.mainTexture = overworldAniamtion.overworldSpriteSheets [sheet];
								}
								Vector2 offset = new Vector2 ((float)(index / overworldAniamtion.rows) / overworldAniamtion.columns, (float)index / overworldAniamtion.rows - index / overworldAniamtion.rows);
								this.renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);
								fps = overworldanim.speed;
							}
						}
					} catch {
						Debug.Log("NO over world animation");
						// Switches to battle animations for good when the overworld set is missing
						// or an index is out of range.
						if (this.currentAnimationSet != this.battleAnimations)
						{
							Debug.Log(".... Changing to battle Animations");
							this.currentAnimationSet = this.battleAnimations;
						}
					}
					break;
				
				case AnimationSet.SPECIAL :
					break;
				}
			// Calculated Time in seconds
			yield return new WaitForSeconds (1f / fps);
			// Next frame
			frame++;
		}
	}
	
	/* Overall Frame*/
	public int frame;
	/* absoluteIndex within texture */
	public int index;
}
