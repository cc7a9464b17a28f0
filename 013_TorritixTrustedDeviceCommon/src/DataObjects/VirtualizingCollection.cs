using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// Virtualizing collection, this collection implement the new features introduced on .NET 4.5, like a new implementation for
    /// IReadOnlyList and IReadOnlyCollection
    /// </summary>
    /// <typeparam name="T">Type T objects that are contained on the list</typeparam>
    public class VirtualizingCollection<T> : IReadOnlyList<T>
        where T : class
    {
        /// <summary>
        /// This is a default value for the amount of items that will be fetch when lazy paging, but also this is the default size of a data page
        /// </summary>
        private const int DEF_PAGE_SIZE = 100;

        /// <summary>
        /// The default timeout for a page, is the amount of time that will wait before destroying a page.
        /// 10 Seconds by default
        /// </summary>
        private const long DEF_PAGE_TIMEOUT = 10000;

        /// <summary>
        /// Is the amount of items that were fetched
        /// </summary>
        private int _fetchCount;

        /// <summary>
        /// Internal items contained when the use want to use the collection when we override with internal paging
        /// </summary>
        private List<T> _innerItems;

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualizingCollection{T}" /> class.
        /// </summary>
        public VirtualizingCollection()
            : this(DEF_PAGE_SIZE, DEF_PAGE_TIMEOUT)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualizingCollection{T}" /> class.
        /// </summary>
        /// <param name="pageSize">Page size that this collection will handle in to divide and build de paging calculates</param>
        public VirtualizingCollection(int pageSize)
            : this(pageSize, DEF_PAGE_TIMEOUT)
        {
        }

        /// <summary>
        /// Caching count of the items
        /// </summary>
        private int _count = -1;

        /// <summary>
        /// Collection of all the pages cached for this collection
        /// </summary>
        private Dictionary<int, DataPage<T>> _pages = new Dictionary<int, DataPage<T>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualizingCollection{T}" /> class.
        /// </summary>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageTimeout">The page timeout.</param>
        public VirtualizingCollection(int pageSize, long pageTimeout)
        {
            // PageSize is used as a divisor by the indexer, so it must not be zero.
            PageSize = pageSize;
            PageTimeout = pageTimeout;
        }

        /// <summary>
        /// Gets the <see cref="T"/> object on the specified index.
        /// </summary>
        /// <value>
        /// The <see cref="T"/> object.
        /// </value>
        /// <param name="index">The index of the item.</param>
        /// <returns>T item on the specified index</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public T this[int index]
        {
            get
            {
                // Page number and offset inside that page; with PageSize 100, index 250 is offset
                // 50 of page 2.
                var pageIndex = index / PageSize;
                var pageOffset = index % PageSize;

                RequestPage(pageIndex);

                // Past the middle of a page the following page is loaded ahead too; with PageSize
                // 100 and Count 250, index 160 also loads page 2, while index 260 loads nothing
                // more since 2 is not below 250 / 100.
                if (pageOffset > PageSize / 2 && pageIndex < Count / PageSize)
                {
                    RequestPage(pageIndex + 1);
                }

                // Before the middle the previous page is loaded; an offset of exactly PageSize / 2
                // loads neither neighbour.
                if (pageOffset < PageSize / 2 && pageIndex > 0)
                {
                    RequestPage(pageIndex - 1);
                }

                // Cleanup runs after the requests, so the pages just created or touched carry a
                // fresh TouchTime and survive it as long as PageTimeout is not negative.
                CleanUpPages();

                return _pages[pageIndex].Items[pageOffset];
            }

            set
            {
                // The collection is read-only; writes through the indexer always throw.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the count of the collection
        /// </summary>
        public int Count
        {
            get
            {
                // -1 marks a count that has not been loaded yet.
                if (_count == -1)
                {
                    // Count is set to 0 before LoadCount so that a derived LoadCount reading Count
                    // gets 0 instead of coming back here.
                    _count = 0;
                    LoadCount();
                }

                return _count;
            }

            protected set
            {
                _count = value;
            }
        }

        /// <summary>
        /// Gets the size of the page.
        /// </summary>
        /// <value>
        /// The size of the page.
        /// </value>
        public int PageSize { get; }

        /// <summary>
        /// Gets the page timeout.
        /// </summary>
        /// <value>
        /// The page timeout.
        /// </value>
        public long PageTimeout { get; }

        /// <summary>
        /// Gets an enumerator that can iterate through the collection
        /// </summary>
        /// <returns>Enumerator of objects that this list can contain</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Count is read again on every step and each item goes through the indexer, so pages
            // load and expire as the enumeration moves on.
            for (var i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }

        /// <summary>
        /// Gets an enumerator that iterate on the collection
        /// </summary>
        /// <returns>Generic Enumerator</returns>
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Gets the next page of items
        /// </summary>
        /// <param name="startIndex">The index that the page should start at</param>
        /// <returns>A generic list with the next paged items</returns>
        public IList<T> GetNextPagedItems(int startIndex)
        {
            // startIndex is a page index, not an item index; with 250 items and PageSize 100,
            // pages 0 to 2 pass. With no items populated, the lifted comparison against null is
            // false, so the page is still requested.
            if (startIndex >= (_innerItems?.Count / PageSize + 1))
            {
                return new List<T>();
            }

            RequestPage(startIndex);

            return _pages[startIndex].Items;
        }

        /// <summary>
        /// Clean up the cached pages
        /// </summary>
        public void CleanUpPages()
        {
            // All of the pages which we need to destroy
            foreach (int pageIndex in _pages.Keys.ToArray())
            {
                // The very first page is never removed
                if (pageIndex != 0)
                {
                    // Check whether the page hasn't been visited for a while
                    if ((DateTime.Now - _pages[pageIndex].TouchTime).TotalMilliseconds > PageTimeout)
                    {
                        bool ableToRemove = true;
                        DataPage<T> page = null;
                        if (_pages.TryGetValue(pageIndex, out page))
                        {
                            // Pages still flagged IsInUse are kept even when expired.
                            ableToRemove = !page.IsInUse;
                        }

                        if (ableToRemove)
                        {
                            // The keys were copied with ToArray above because removing from a
                            // Dictionary while enumerating its Keys throws.
                            _pages.Remove(pageIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates the pages.
        /// </summary>
        /// <param name="originalItems">The original items.</param>
        public void PopulatePages(IList<T> originalItems)
        {
            // ToList copies the list, so later changes to the caller's list do not reach the
            // pages.
            this._innerItems = originalItems?.ToList();
            // Pages built from the previous items are dropped.
            EmptyCache();
            if (this._innerItems != null)
            {
                // With null items Count keeps its previous value.
                Count = this._innerItems.Count;
            }
        }

        /// <summary>
        /// Request the page
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        protected virtual void RequestPage(int pageIndex)
        {
            if (!_pages.ContainsKey(pageIndex))
            {
                // The last page is shorter; with Count 250 and PageSize 100, page 2 gets min(100,
                // 250 - 200) = 50.
                var length = Math.Min(PageSize, Count - pageIndex * PageSize);

                // Create a new data page object
                var page = new DataPage<T>(pageIndex * PageSize, length);
                // The page is added before LoadPage because PopulatePage only fills pages already
                // in _pages and skips any other.
                _pages.Add(pageIndex, page);
                LoadPage(pageIndex, length);
            }
            else
            {
                // Making sure that the page was updated
                _pages[pageIndex].TouchTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Load the items on the idnex
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="dataItems">The data items.</param>
        protected virtual void PopulatePage(int pageIndex, IList<T> dataItems)
        {
            DataPage<T> page = null;
            if (_pages.TryGetValue(pageIndex, out page))
            {
                page.Populate(dataItems);
            }
        }

        /// <summary>
        /// Empty the cache of pages
        /// </summary>
        protected void EmptyCache()
        {
            _pages = new Dictionary<int, DataPage<T>>();
        }

        /// <summary>
        /// Load the count of the collection items
        /// </summary>
        protected virtual void LoadCount()
        {
            Count = FetchCount();
        }

        /// <summary>
        /// Load a page
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="pageLength">Length of the page.</param>
        protected virtual void LoadPage(int pageIndex, int pageLength)
        {
            int loadedCount = 0;
            // FetchPage never returns null, so Populate always receives a list.
            PopulatePage(pageIndex, FetchPage(pageIndex, pageLength, out loadedCount));
        }

        /// <summary>
        /// Get the actual data
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="pageLength">Length of the page.</param>
        /// <param name="count">The count.</param>
        /// <returns>A generic list with the items</returns>
        protected IList<T> FetchPage(int pageIndex, int pageLength, out int count)
        {
            count = 0;
            var startIndex = pageIndex * PageSize;
            var size = pageLength;

            // No items, or a start at or past the end, gives an empty page and a count of 0.
            if (_innerItems == null || startIndex >= _innerItems.Count)
            {
                return new List<T>();
            }

            // Clamp to the items left; with 250 items, a page starting at 200 that asks for 100
            // gets 50.
            if (size > _innerItems.Count - startIndex)
            {
                size = _innerItems.Count - startIndex;
            }

            // GetRange returns a new list, so the page does not share storage with _innerItems.
            var pagedList = _innerItems.GetRange(startIndex, size);
            count = pagedList.Count;
            // FetchCount returns this value, the size of the most recently fetched page.
            _fetchCount = count;
            return pagedList;
        }

        /// <summary>
        /// Gets the total amount of items
        /// </summary>
        /// <returns>Return the count as the size of the item list</returns>
        protected int FetchCount()
        {
            return _fetchCount;
        }
    }
}
