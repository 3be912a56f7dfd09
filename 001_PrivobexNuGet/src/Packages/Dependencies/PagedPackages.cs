/*
 * Lazily pages packages from a callback into a cache shared by every enumerator. When an
 * enumerator reaches the cache's end, it passes the cached count to the callback as the offset and
 * appends the page it gets back. Fetching stops once a page returns fewer items than the page
 * size. One lock guards fetching and reading, so a page fetched by one enumerator serves all later
 * ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Privobex.NuGet.Packages.Dependencies
{
    internal sealed class PagedPackages : IEnumerable<NuGetPackage>
    {
        private readonly object syncLock = new object();
        /// <summary>
        /// Takes the number of packages already cached and returns the next page.
        /// </summary>
        private Func<int, IEnumerable<NuGetPackage>> getPackages;
        private int pageSize;
        private List<NuGetPackage> packages = new List<NuGetPackage>();
        private bool hasReceivedAll;

        public PagedPackages(Func<int, IEnumerable<NuGetPackage>> getPackages, int pageSize)
        {
            this.getPackages = getPackages;
            this.pageSize = pageSize;
        }

        public IEnumerator<NuGetPackage> GetEnumerator()
        {
            return new PagedEnumerator(this);
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private sealed class PagedEnumerator : IEnumerator<NuGetPackage>
        {
            private PagedPackages parent;
            /// <summary>
            /// Index into the shared cache; -1 before the first MoveNext.
            /// </summary>
            private int index = -1;

            public PagedEnumerator(PagedPackages parent)
            {
                this.parent = parent;
            }

            public NuGetPackage Current { get; private set; }
            object IEnumerator.Current { get { return this.Current; } }

            public bool MoveNext()
            {
                lock (this.parent.syncLock)
                {
                    // Fetches only when this enumerator sits on the last cached item and more
                    // pages may remain.
                    if (!this.parent.hasReceivedAll && this.index >= this.parent.packages.Count - 1)
                    {
                        var retrieved = this.parent.getPackages(this.parent.packages.Count).ToList();
                        this.parent.packages.AddRange(retrieved);
                        // With pageSize 10 and 20 cached, the callback gets 20; if it returns 4,
                        // the cache holds 24 and fetching ends. An empty page also ends it.
                        if (retrieved.Count < this.parent.pageSize)
                            this.parent.hasReceivedAll = true;
                    }

                    if (this.index < this.parent.packages.Count - 1)
                    {
                        this.index++;
                        this.Current = this.parent.packages[this.index];
                        return true;
                    }
                    else
                        return false;
                }
            }

            /// <summary>
            /// Only rewinds; the cache is kept, so nothing is fetched again.
            /// </summary>
            public void Reset()
            {
                this.index = -1;
            }

            public void Dispose()
            {
            }
        }
    }
}
