using System;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// Helper class for the Virtualizing collection
    /// </summary>
    /// <typeparam name="T">Generic type to handle per page</typeparam>
    public class DataPage<T>
        where T : class
    {
        /// <summary>
        /// Gets the items
        /// </summary>
        public IList<T> Items { get; private set; }

        /// <summary>
        /// Gets or sets the touch time.
        /// </summary>
        public DateTime TouchTime { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in use.
        /// </summary>
        public bool IsInUse { get; set; }

        /// <summary>
        /// Gets the index of the item start.
        /// </summary>
        /// <value>
        /// The index of the item start.
        /// </value>
        public int ItemStartIndex { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataPage{T}" /> class.
        /// </summary>
        /// <param name="firstIndex">The first index.</param>
        /// <param name="pageLength">Length of the page.</param>
        public DataPage(int firstIndex, int pageLength)
        {
            // Items starts empty until Populate fills it.
            Items = new List<T>();
            ItemStartIndex = firstIndex;
            // A new page counts as just touched, so cleanup does not expire it at once.
            TouchTime = DateTime.Now;
        }

        /// <summary>
        /// Populate a page with new items
        /// </summary>
        /// <param name="newItems">The new items.</param>
        public void Populate(IList<T> newItems)
        {
            // i is shared by the three loops; each one resumes where the previous stopped.
            int i;

            // Replace existing items
            for (i = 0; i < newItems.Count && i < Items.Count; i++)
            {
                // Items is updated in place rather than replaced, so a list already handed out
                // sees the new contents. With 5 old and 3 new items, 3 are overwritten and 2
                // removed.
                Items[i] = newItems[i];
            }

            // Add new items
            for (; i < newItems.Count; i++)
            {
                Items.Add(newItems[i]);
            }

            // Delete surplus old items
            while (i < Items.Count)
            {
                // Removing from the end avoids shifting the remaining elements.
                Items.RemoveAt(Items.Count - 1);
            }
        }
    }
}
