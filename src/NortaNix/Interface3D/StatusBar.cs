/*
 * Builds status bar textures by compositing layer images over a background, then reverting each
 * column past the current percentage to background. StatusBar shows one value through a health and
 * an energy layer. InterfaceStatusBar keeps value, maximum and percent arrays with one entry per
 * texture in _texturesToAdjust. Initlize must run first; SetValue then clamps the value,
 * recomputes the integer percentage and redraws the whole texture. Layers are indexed with the
 * background's dimensions, so they must match it in size.
 */
using UnityEngine;
using System.Collections.Generic;
using NortaNix.RPG;

namespace NortaNix.Interface3D
{
    public class StatusBar
    {
        private int _maxValue;
        private int _currentValue;

        /// <summary>
        /// Width of the composed texture in pixels, set by Initlize and used to turn percentages
        /// into columns.
        /// </summary>
        private int _barWidth;
        private int _currentPercent;
         
        private GameObject prefab;
        private Color32[] _background;
        private Color32[] _healthBar;
        private Color32[] _energyBar;

        private Texture2D fullbar_t;

        public Texture2D background_t;
        public Texture2D healthbar_t;
        public Texture2D energybar_t;

        private void initTexturesPixels()
        {
            // Pixel snapshots taken once; later changes to the source textures are not seen.
            _background = background_t.GetPixels32();
            _healthBar = healthbar_t.GetPixels32();
            _energyBar = energybar_t.GetPixels32();

            // The composed texture takes the background's size, which every pixel index below
            // assumes.
            fullbar_t = new Texture2D(background_t.width, background_t.height);
        }

        private void PaintBackground()
        {
            fullbar_t.SetPixels32(_background);
        }


        private void PaintForeground()
        {
            Color32[] pixels = fullbar_t.GetPixels32();

            // Health pixels replace the background only when nearly opaque (alpha above 230); any
            // non-transparent energy pixel is drawn afterwards, so it wins where both are set.
            for (int width = 0; width < fullbar_t.width; width++)
            {
                for (int height = 0; height < fullbar_t.height; height++)
                {
                    // GetPixels32 is row by row from the bottom, so pixel (width, height) sits at
                    // height times texture width plus width.
                    int arrLoc = height * fullbar_t.width + width;

                    // Healthbar
                    if (_healthBar[arrLoc].a > 230)
                    {
                        pixels[arrLoc] = _healthBar[arrLoc];
                    }
                    if (_energyBar[arrLoc].a != 0)
                    {
                        pixels[arrLoc] = _energyBar[arrLoc];
                    }
                }
            }

            fullbar_t.SetPixels32(pixels);
            fullbar_t.Apply();
        }

        /// <summary>
        /// Columns from the filled width on are restored to background. For a 200-pixel bar at 40
        /// percent, columns 80 through 199 revert.
        /// </summary>
        private void UpdateHealthBar()
        {
            Color32[] pixels = fullbar_t.GetPixels32();

            for (int width = 0; width < _barWidth; width++)
            {
                for (int height = 0; height < fullbar_t.height; height++)
                {
                    int arrLoc = height * fullbar_t.width + width;

                    if (width >= ConvertPercentToPixel(_currentPercent))
                    {
                        pixels[arrLoc] = _background[arrLoc];
                    }
                }

            }

            fullbar_t.SetPixels32(pixels);
            fullbar_t.Apply();
        }

        /// <summary>
        /// Each update redraws from scratch: background, layers, then the crop, so no earlier crop
        /// lingers.
        /// </summary>
        private void OnSetValue()
        {

            PaintBackground();
            PaintForeground();
            UpdateHealthBar();

			// SetPrefab must be called before any SetValue.
			prefab.renderer.material.mainTexture = fullbar_t;
        }

        private int ConvertPercentToPixel(int currpercent)
        {
            // Integer math truncates: 33 percent of a 250-pixel bar is 8250 / 100 = 82 columns.
            return currpercent * _barWidth / 100;

        }

        public int GetStatusValue
        {
            get { return _currentValue; }
        }

        public int GetStatusPercent
        {
            get { return _currentPercent; }
        }

        public int GetMaxStatusValue
        {
            get { return _maxValue; }
        }



        /// <summary>
        /// Must run before SetValue; _barWidth is the bar's width in pixels.
        /// </summary>
        public void Initlize()
        {
            initTexturesPixels();
            PaintBackground();
            PaintForeground();

            _barWidth = fullbar_t.width;
        }

        public void SetMaxValue(int v)
        {
            _maxValue = v;
            // Integer division truncates, so current 37 of max 120 gives 3700 / 120 = 30; a
            // maximum of 0 throws DivideByZeroException.
            _currentPercent = _currentValue * 100 / _maxValue;
        }

        /// <summary>
        /// Values are clamped: 0 or less gives 0 percent, and above the maximum gives the maximum
        /// and 100 percent; the redraw happens in every case.
        /// </summary>
        public void SetValue(int v)
        {
            if (v > 0 && v <= _maxValue)
            {
                _currentValue = v;
                _currentPercent = _currentValue * 100 / _maxValue;
            }

            else if (v <= 0)
            {
                _currentValue = 0;
                _currentPercent = 0;
            }

            else if (v > _maxValue)
            {
                _currentValue = _maxValue;
                _currentPercent = 100;
            }

            OnSetValue();
        }

        public Texture2D GetStatusBar
        {
            get { return fullbar_t; }
        }

        public void SetPrefab(GameObject p)
        {
            prefab = p;
        }
	}

    [System.Serializable]
    public class InterfaceStatusBar
    {
        private int[] _maxValue;
        private int[] _currentValue;

        private int _barWidth;
        private int[] _currentPercent;

        private GameObject prefab;
        private Texture2D fullbar_t;
        private Color32[] _background;

        /// <summary>
        /// Holds one Color32[] per texture in _texturesToAdjust, in list order; PaintForeground
        /// casts each element back.
        /// </summary>
        private System.Array _adjustableImages;

        public Texture2D background_t;
        public List<Texture2D> _texturesToAdjust = new List<Texture2D>();


        private void initTexturesPixels()
        {
            _background = background_t.GetPixels32();
            Texture2D[] arrayAdjustable = _texturesToAdjust.ToArray();

            // Length equals the number of textures to adjust, and that count sizes the per-bar
            // arrays in Initlize.
            _adjustableImages = new System.Array[arrayAdjustable.Length];
            for (int i = 0; i < _adjustableImages.Length; i++)	
            {
                Color32[] pixels = arrayAdjustable[i].GetPixels32();
                _adjustableImages.SetValue(pixels, i);
            }

            fullbar_t = new Texture2D(background_t.width, background_t.height);
        }

        private void PaintBackground()
        {
            fullbar_t.SetPixels32(_background);
        }


        /// <summary>
        /// Overlays every adjustable image in list order using only nearly opaque pixels (alpha
        /// above 230), so later images cover earlier ones.
        /// </summary>
        private void PaintForeground(int bar)
        {
            Color32[] pixels = fullbar_t.GetPixels32();
            

            for (int width = 0; width < fullbar_t.width; width++)
            {
                for (int height = 0; height < fullbar_t.height; height++)
                {
                    int arrLoc = height * fullbar_t.width + width;

                    for (int i = 0; i < _adjustableImages.Length; i++)
                    {
                        Color32[] adjustable = (Color32[])_adjustableImages.GetValue(i);
                        if (adjustable[arrLoc].a > 230)
                        {
                            pixels[arrLoc] = adjustable[arrLoc];
                        }
                    }
                }
            }

            fullbar_t.SetPixels32(pixels);
            fullbar_t.Apply();
        }

        private void UpdateHealthBar(int bar)
        {
            Color32[] pixels = fullbar_t.GetPixels32();

            for (int width = 0; width < _barWidth; width++)
            {
                for (int height = 0; height < fullbar_t.height; height++)
                {
                    int arrLoc = height * fullbar_t.width + width;

                    // The crop follows the percentage of the bar that was just set.
                    if (width >= ConvertPercentToPixel(GetStatusPercent[bar]))
                    {
                        pixels[arrLoc] = _background[arrLoc];
                    }
                }

            }

            fullbar_t.SetPixels32(pixels);
            fullbar_t.Apply();
        }

        private void OnSetValue(int bar)
        {

            PaintBackground();
            PaintForeground(bar);
            UpdateHealthBar(bar);

            // Any exception while assigning, such as a missing prefab or GUITexture, is swallowed
            // and the texture stays unassigned.
            try
            {
                prefab.GetComponent<GUITexture>().texture = fullbar_t;
            }
            catch
            {

            }
        }

        private int ConvertPercentToPixel(int currpercent)
        {
            return currpercent * _barWidth / 100;

        }

        public int[] GetStatusValue
        {
            get { return _currentValue; }
        }

        public int[] GetStatusPercent
        {
            get { return _currentPercent; }
        }

        public int[] GetMaxStatusValue
        {
            get { return _maxValue; }
        }



        /// <summary>
        /// Paints only the background, so layers appear on the first SetValue. Arrays are sized by
        /// the number of adjustable images, so valid bar indices run from 0 to that count minus
        /// one.
        /// </summary>
        public void Initlize()
        {
            initTexturesPixels();

            int t = _adjustableImages.Length;

            PaintBackground();

            _maxValue = new int[t];
            _currentValue = new int[t];
            _currentPercent = new int[t];

            _barWidth = fullbar_t.width;
        }

        /// <summary>
        /// Percent is recomputed with integer division against the new maximum; a maximum of 0
        /// throws DivideByZeroException.
        /// </summary>
        public void SetMaxValue(int bar, int v)
        {
            _maxValue[bar] = v;
            _currentPercent[bar] = _currentValue[bar] * 100 / _maxValue[bar];
        }

        /// <summary>
        /// Clamped like StatusBar.SetValue, but only this bar's entries change; the whole texture
        /// is still redrawn, cropped at this bar's width.
        /// </summary>
        public void SetValue(int bar, int v)
        {
            if (v > 0 && v <= _maxValue[bar])
            {
                _currentValue[bar] = v;
                _currentPercent[bar] = _currentValue[bar] * 100 / _maxValue[bar];
            }

            else if (v <= 0)
            {
                _currentValue[bar] = 0;
                _currentPercent[bar] = 0;
            }

            else if (v > _maxValue[bar])
            {
                _currentValue[bar] = _maxValue[bar];
                _currentPercent[bar] = 100;
            }

            OnSetValue(bar);
        }

        public Texture2D GetStatusBar
        {
            get { return fullbar_t; }
        }

        public void SetPrefab(GameObject p)
        {
            prefab = p;
        }

        public GameObject GetPrefab
        {
            get { return prefab; }
        }
	}
}
