/*
 * Holds an ordered list of textures for a frame animation, along with play settings for other code
 * to read. Frames are added at the end and removed by index or from the end. A removal hands back
 * a blank 0 by 0 texture when there is nothing to remove. CurrentFrame wraps to zero once it
 * reaches the frame count, so incrementing it loops the animation.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class PsiAnimation : MonoBehaviour
{
    public enum animationType { ONCE, LOOP };
    public animationType _playType;
    public string AnimationName = "Default";
    public bool PlayOnAwake;
    public float yieldTime;
    
    /// <summary>
    /// Serialized so that the private playing flag appears in the inspector and is saved.
    /// </summary>
    [SerializeField]
    private bool isplaying;

    private int _currentFrame;
	
	public List<Texture2D> sprites = new List<Texture2D>();
    public float AnimationSpeed = 0.64f;

    public GameObject animatedObject;
    public List<Texture2D> GetAnimation{ get { return sprites;}}

    public int CurrentFrame
    {
        get { return _currentFrame; }
        set
        {
            // With 4 frames, setting 4 gives 0; with no frames, any non-negative value gives 0.
            if (value < sprites.Count)
            {
                _currentFrame = value;
            }
            else
            {
                _currentFrame = 0;
            }
        }
    }
    public void AddFrame(Texture2D texture)
    {
        sprites.Add(texture);
                
    }
    public int GetTotalFrames
    {
        get { return sprites.Count; }
    }
    /// <summary>
    /// Removes the last animated sprite
    /// </summary>
    /// <returns></returns>
    public Texture2D RemoveLastFrame()
    {
        if(sprites.Count > 0)
        {
            Texture2D temp = sprites[sprites.Count - 1];
            sprites.RemoveAt(sprites.Count - 1);
            return temp;
        }
        return new Texture2D(0,0);
    }
    /// <summary>
    /// Removes an animated sprite at the specified index. 
    /// </summary>
    /// <param name="index">Index of the sprite we wish to remove</param>
    /// <returns></returns>
    public Texture2D RemoveFrame(int index)
    {
       try
        {
           // A null entry is left in place and an out-of-range index is caught; both cases return
           // a blank texture.
           if(sprites[index] != null)
           {
                Texture2D temp = sprites[index];
                sprites.RemoveAt(index);
                return temp;
           }
        }
        catch
        {
            return new Texture2D(0,0);
        }
        return new Texture2D(0,0);
    }
    public animationType PlayType
    {
        get { return _playType; }
        set { _playType = value; }
    }
    public bool IsPlaying
    {
        get { return isplaying; }
        set { isplaying = value; }
    }
    public GameObject AnimatedObject
    {
        get { return animatedObject; }
        set { animatedObject = value; }
    }

}
