using UnityEngine;

namespace MIVOBEX.Grids
{
	/// <summary>
	/// The data model that gets bound to <see cref="MyGridItemViewsHolder"/>
	/// </summary>
	public class MyGridItemModel
    {
        /// <summary>
        /// One-based, while the grid's ItemIndex is zero-based. Item 0 holds level 1.
        /// </summary>
        public int levelIndex;
        public bool isLock;
        public bool played;
		public string title;
        public string levelName;
		public Color color;
        public Sprite sprite;
        public Material imgMat;
	}
}
