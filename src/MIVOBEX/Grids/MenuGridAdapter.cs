/*
 * Shows one grid cell per level using the OSA grid adapter. Nothing is set up until SetUpMenu
 * runs: it creates the data helper, runs the base start-up, and then adds one numbered gray model
 * for each level. Whenever a cell is created or recycled, UpdateCellViewsHolder refreshes the lock
 * state, the played state, the level name and the material from MenuController and GamingUI, then
 * passes the model to the cell's views holder. Scrolling shares MenuController's stoped flag: a
 * fast stop sets it and reaching either end clears it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MIVOBEX.Grids
{
	/// <summary>
	///这里是你用真实数据填充网格的地方
	///格子的布局见 <see cref="MyGridItemViewsHolder"/>
	///</summary>
	public class MenuGridAdapter : Com.TheFallenGames.OSA.CustomAdapters.GridView.GridAdapter<Com.TheFallenGames.OSA.CustomAdapters.GridView.GridParams, MyGridItemViewsHolder>
	{
		public Sprite lockSprite;
		MyGridItemViewsHolder myGridItemViewsHolder;
		public Material grayMat;

		// The level data, held in the library's "SimpleDataHelper"
		public Com.TheFallenGames.OSA.DataHelpers.SimpleDataHelper<MyGridItemModel> Data { get; private set; }

		/// <summary>
		/// Left empty so the base start-up runs only from SetUpMenu, after Data exists.
		/// </summary>
		protected override void Start()
		{
		}
        
		public void SetUpMenu(int levelCount)
        {
#pragma warning disable 219
			Data = new Com.TheFallenGames.OSA.DataHelpers.SimpleDataHelper<MyGridItemModel>(this, true);

			base.Start(); // Calling base after the data-helper is initialized
#pragma warning restore 219


			// StartCoroutine runs the coroutine until its first yield, and this one ends at yield
			// break, so the models are added before SetUpMenu returns.
			RetrieveDataAndUpdate(levelCount);
		}

		public override void StopMovement()
		{
			// A stop while the velocity magnitude is above 300 raises the flag;
			// OnScrollPositionChanged lowers it at either end.
			if (this.Velocity.magnitude > 300)
			{
				YaSingleMono<MenuController>.Instance.stoped = true;
			}
			base.StopMovement();
		}

		public void UpdateMenu()
		{
			print(12333);
		}

		/// <summary>
		///这是一种允许动态定义格子内容的方式
		///当回收格子时
		/// This is one way to allow dynamically defining cell contents when cells are recycled
		/// </summary>
		/// <param name="newOrRecycled"></param>
		protected override void UpdateCellViewsHolder(MyGridItemViewsHolder newOrRecycled)
		{
			myGridItemViewsHolder = newOrRecycled;
			// Every field below is recomputed on each bind, so a recycled holder never shows
			// another item's lock or played state.
			var mGridItemModel = Data[newOrRecycled.ItemIndex];
			mGridItemModel.isLock = false;
			// The level name comes from allLdrLevels at the same position as the cell, so that
			// list must have at least as many entries as the grid has items.
			mGridItemModel.levelName = YaSingleMono<GamingUI>.Instance.allLdrLevels[newOrRecycled.ItemIndex];
			// With unlockLevelIndex 3, indices 0 to 2 stay unlocked and index 3 onward is locked.
			if (newOrRecycled.ItemIndex>YaSingleMono<MenuController>.Instance.unlockLevelIndex-1)
			{
				mGridItemModel.isLock = true;
			}

			if (YaSingleMono<MenuController>.Instance.playedLevels.Contains(mGridItemModel.levelName))
			{
				mGridItemModel.played = true;
			}
			else
			{
				mGridItemModel.played = false;
			}

			// Played levels use the default material (null); unplayed ones use grayMat.
			if (mGridItemModel.played)
			{
				mGridItemModel.imgMat = null;
			}
			else
			{
				mGridItemModel.imgMat = grayMat;
			}
			newOrRecycled.UpdateViews(mGridItemModel);
		}

		protected override void OnBeforeRecycleOrDisableCellViewsHolder(MyGridItemViewsHolder inRecycleBinOrVisible, int newItemIndex)
		{

			base.OnBeforeRecycleOrDisableCellViewsHolder(inRecycleBinOrVisible, newItemIndex);
		}
		#region Some external events management

		///分别添加数据模型在指定索引处
		///视图将自动更新
		///
		///
		/// <param name="index"></param>
		/// <param name="items"></param>
		public void AddItemsAt(int index, IList<MyGridItemModel> items)
		{
			Data.List.InsertRange(index, items);
			Data.NotifyListChangedExternally(false); // 调用此选项而不是'ResetItems'，因为我们已经修改了列表，我们只需要让框架知道这一点
		}

        /// <summary>
        /// 在指定索引处移除给定数量的数据模型
        /// 视图将自动更新。取消激活或回收所有需要的项目
        /// </summary>
        public void RemoveItemsFrom(int index, int count)
        {
            Data.List.RemoveRange(index, count);
            Data.NotifyListChangedExternally(false); // 调用此选项而不是'ResetItems'，因为我们已经修改了列表，我们只需要让框架知道这一点
        }

        /// <summary>
        /// 重新启动数据列表，更新现有视图。
        /// </summary>
        /// <param name="items">New items list</param>
        public void SetItems(IList<MyGridItemModel> items)
        {
            Data.ResetItems(items, false);
        }
        #endregion

        #region Get more items callback

        void RetrieveDataAndUpdate(int count)
        {
            StartCoroutine(FetchMoreItemsFromDataSourceAndUpdate(count));
        }

        protected override void OnScrollPositionChanged(double normPos)
        {
            base.OnScrollPositionChanged(normPos);
            // A normalized position at or past 0 or 1 means the list has reached one of its ends.
            if (normPos >= 1 || normPos <= 0)
            {
                if (YaSingleMono<MenuController>.Instance.stoped)
                {
                    YaSingleMono<MenuController>.Instance.stoped = false;
                }
            }
        }

		System.Collections.IEnumerator FetchMoreItemsFromDataSourceAndUpdate(int count)
        {
            // Building the level data models
            MyGridItemModel[] newModels = new MyGridItemModel[count];
            // For count 3, this makes levelIndex 1, 2, 3 with titles "1", "2", "3", one more than
            // each item index.
            for (int i = 0; i < count; i++)
            {
                var datum = new MyGridItemModel()
                {
                   levelIndex = i+1,
                   title = (i+1).ToString(),
                   color = Color.gray,
                };
                newModels[i] = datum;
			}

            OnDataRetrieved(newModels);
            
            yield break;
        }

        void OnDataRetrieved(MyGridItemModel[] newItems)
        {
            Data.List.AddRange(newItems);
            Data.NotifyListChangedExternally(false);
        }

        #endregion
	}
}
