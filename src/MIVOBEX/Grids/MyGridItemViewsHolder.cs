using frame8.Logic.Misc.Other.Extensions;
using UnityEngine.UI;

namespace MIVOBEX.Grids
{
	/// <summary>
	/// A cell views holder, which is responsible for maintaining a cell's visuals
	/// It saves references to visual components and updates them whenever requested (via <see cref="UpdateViews(MyGridItemModel)"/>)
	/// </summary>
	public class MyGridItemViewsHolder : Com.TheFallenGames.OSA.CustomAdapters.GridView.CellViewsHolder
	{
		// Retrieve the views from the prefab

		public Text titleText, levelName;
		public Image backgroundImage;
		public CellBtn cellBtn;
		public ImageLoader imageLoader;
		public Image lockImg, lockImg2;
		// Subclasses must override this and find by code all the references to the inner views
		public override void CollectViews()
		{
			// Base sets up views first. The paths below must match the child names in the cell
			// prefab.
			base.CollectViews();

			// Using 'views' to get references to inner UI elements
			views.GetComponentAtPath("TitleText", out titleText);
			views.GetComponentAtPath("BackgroundImage", out backgroundImage);
			views.GetComponentAtPath("CellButton", out cellBtn);
			views.GetComponentAtPath("Image", out imageLoader);
			views.GetComponentAtPath("Lock", out lockImg);
			views.GetComponentAtPath("Lock/Lock2", out lockImg2);
			views.GetComponentAtPath("LevelName", out levelName);
		}

		public void UpdateViews(MyGridItemModel model)
		{
			titleText.text = model.title;
			cellBtn.cellLevelIndex = model.levelIndex;
            // The button and both lock images follow the model's isLock.
            cellBtn.isLock = model.isLock;
            lockImg.enabled = model.isLock;
            lockImg2.enabled = model.isLock;
			levelName.text = model.levelName;
            imageLoader.image.enabled = true;
            imageLoader.LoadIndex(model.levelIndex, false);
            // Set on every update, including to null, so a recycled cell drops the previous
            // level's grey material.
            imageLoader.image.material = model.imgMat;
		}
	}
}
