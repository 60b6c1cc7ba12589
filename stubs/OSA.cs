// Stand-in for the OSA grid adapter, written from its callers alone:
// one cell per item, no recycling, no scroll inertia.
using System.Collections.Generic;
using UnityEngine;

namespace Com.TheFallenGames.OSA.CustomAdapters.GridView
{
    public class GridParams
    {
        public GameObject cellPrefab;
        public Transform content;
    }

    public class CellViewsHolder
    {
        public Transform root, views;
        public int ItemIndex;
        public virtual void CollectViews() => views = root;
    }

    public abstract class GridAdapter<TParams, TCellVH> : MonoBehaviour, DataHelpers.IOSA
        where TParams : GridParams where TCellVH : CellViewsHolder, new()
    {
        public TParams Parameters;
        public Vector3 Velocity;
        readonly List<TCellVH> cells = new();

        protected virtual void Start() { }
        public virtual void StopMovement() => Velocity = Vector3.zero;
        /// <summary>
        /// Only passes the position to OnScrollPositionChanged and moves nothing; OSA's ScrollTo
        /// takes an item index and scrolls the content to that item.
        /// </summary>
        public void ScrollTo(double normPos) => OnScrollPositionChanged(normPos);
        protected abstract void UpdateCellViewsHolder(TCellVH newOrRecycled);
        protected virtual void OnBeforeRecycleOrDisableCellViewsHolder(TCellVH inRecycleBinOrVisible, int newItemIndex) { }
        protected virtual void OnScrollPositionChanged(double normPos) { }

        public void ResetItems(int count)
        {
            while (cells.Count > count)
            {
                var last = cells[^1];
                OnBeforeRecycleOrDisableCellViewsHolder(last, -1);
                cells.Remove(last);
                Destroy(last.root.gameObject);
            }
            while (cells.Count < count)
            {
                var cell = Instantiate(Parameters.cellPrefab, Parameters.content);
                cell.name = Parameters.cellPrefab.name + " " + cells.Count;
                cell.SetActive(true);
                var vh = new TCellVH { root = cell.transform, ItemIndex = cells.Count };
                vh.CollectViews();
                cells.Add(vh);
            }
            cells.ForEach(UpdateCellViewsHolder);
        }
    }
}

namespace Com.TheFallenGames.OSA.DataHelpers
{
    public interface IOSA { void ResetItems(int count); }

    // No inertia here, so the bools keep nothing.
    public class SimpleDataHelper<T>(IOSA adapter, bool keepVelocityOnCountChange)
    {
        public List<T> List { get; private set; } = new();
        public T this[int index] => List[index];
        public void NotifyListChangedExternally(bool keepVelocity) => adapter.ResetItems(List.Count);

        public void ResetItems(IList<T> items, bool keepVelocity)
        {
            List = new(items);
            adapter.ResetItems(List.Count);
        }
    }
}

namespace frame8.Logic.Misc.Other.Extensions
{
    public static class TransformExtensions
    {
        public static void GetComponentAtPath<T>(this Transform t, string path, out T component) => component = t.Find(path).GetComponent<T>();
    }
}
