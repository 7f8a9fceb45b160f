/*
 * Loads every asset in the AbilityIcons resources folder. For each party member and each of that
 * member's abilities, it stores the texture whose name equals the ability name in a 4 by 12 grid,
 * indexed by member position and ability position. FindTexture searches the same loaded array by
 * name and returns null when nothing matches.
 */
using UnityEngine;

public class AbilityIconLoader : MonoBehaviour {

		public Object[] textures;
		public Texture2D[,] characterAbilitys = new Texture2D[4,12];

		// Use this for initialization
		public void Start () {
				LoadAbilityIcons ();
		}
	
		public void LoadAbilityIcons () {
				textures = Resources.LoadAll ("AbilityIcons");
				int i = 0;
				foreach (Character pC in GameManager.Party().GetPartyMembers) {
						int ii = 0;
						foreach (NortaNix.Battle.UseableAbility ua in pC.character.Abilities) {
								foreach (Texture2D tex in textures) {
										if (tex.name == ua.abilityName) {
												characterAbilitys [i, ii] = tex;
										}
								}
								ii++;
						}
						i++;
				}
		}

		public Texture2D FindTexture (string ability) {
				foreach (Texture2D tex in textures) {
						if (tex.name == ability) {
								return tex;
						}
				}
				return null;
		}
}
