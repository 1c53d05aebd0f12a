/*
 * Keeps a set of file entries keyed by each entry's lowercased full path, so a second entry whose
 * path differs only in letter case is rejected. Readers get copies through getItemList, so
 * changing a returned item's fields leaves the stored entries unchanged.
 */
using System.Collections.Generic;

namespace MelnoVel
{
    internal class FileListItem
    {
        public string fullPath;
        public string protocolPath;
        public string name;
        public override string ToString()
        {
            return name;
        }

        public FileListItem clone()
        {
            FileListItem item = new FileListItem();
            item.fullPath = fullPath;
            item.protocolPath = protocolPath;
            item.name = name;

            return item;
        }
    }

    internal class FileListMgr
    {
        protected Dictionary<string, FileListItem> fileListItemsDic;

        public FileListMgr()
        {
            fileListItemsDic = new Dictionary<string, FileListItem>();
        }

        public void clear()
        {
            fileListItemsDic.Clear();
        }
        public bool add(FileListItem _item)
        {
            // _item and its fullPath must be non-null here, or this throws.
            string key = _item.fullPath.ToLower();
            if (this.fileListItemsDic.ContainsKey(key))
            {
                return false;
            }

            this.fileListItemsDic.Add(key, _item);
            return true;
        }
        public bool remove(FileListItem _item)
        {
            if (_item == null)
            {
                return false;
            }

            // Matching is by path, not by object identity, so an item built with "C:\A.txt"
            // removes a stored "c:\a.txt".
            string key = _item.fullPath.ToLower();
            if (this.fileListItemsDic.ContainsKey(key) == false)
            {
                return false;
            }

            this.fileListItemsDic.Remove(key);
            return true;
        }

        public List<FileListItem> getItemList()
        {
            List<FileListItem> itemList = new List<FileListItem>();

            foreach (FileListItem item in this.fileListItemsDic.Values)
            {
                // The list follows the dictionary's enumeration order, not necessarily the order
                // items were added.
                itemList.Add(item.clone());
            }

            return itemList;
        }
    }
}
