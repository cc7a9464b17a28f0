/*
 * Keeps named byte arrays as Base64 text inside child elements of a single `<data>` root in an XML
 * file, and saves the whole document to disk after each `Write` or `WriteList`. `Open` or
 * `OpenDestroy` must come first: they set the file path and load the document that every lookup
 * and write shares. Ids are normalised by `FixId` and then matched against element names by
 * `FindNode`. Scalar entries hold their text directly, while list entries carry `type="list"` and
 * one `listitem` child per array. `Close` or `Dispose` saves once more and drops the document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml;
using Torritix.TrustedDevice.SelCrypt.Interfaces;

namespace Torritix.TrustedDevice.SecureEventLog
{
    public class XmlDataStorage : IDataStorage
    {
        #region private members
        /// <summary>
        /// Path given to the last `Open` or `OpenDestroy` call; `Write()` saves here.
        /// </summary>
        private string _filename;

        /// <summary>
        /// In-memory document; null before opening and after `Close`, and `Close` only saves while
        /// it is set.
        /// </summary>
        private XmlDocument _doc;
        #endregion private members

        #region public methods

        public void Close()
        {
            if (_doc != null)
            {
                Write();
                _doc = null;
            }
        }

        /// <summary>
        /// Replaces the file with the whole document, so each save rewrites every entry.
        /// </summary>
        private void Write()
        {
            if (_doc != null && !string.IsNullOrEmpty(_filename) && !OperatingSystem.IsWindows())
            {
                // Off Windows there are no ACLs: the file is left to its owner alone.
                using (FileStream unixStream = new(_filename, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    _doc.Save(unixStream);
                }
                // Permissions are set after the content is written, giving mode 0600 (owner read
                // and write only).
                File.SetUnixFileMode(_filename, UnixFileMode.UserRead | UnixFileMode.UserWrite);
            }
            else if (_doc != null && !string.IsNullOrEmpty(_filename))
            {
                FileInfo fInfo = new(_filename);
                // The rule grants full control to the current Windows account only.
                FileSystemAccessRule accessRule = new(WindowsIdentity.GetCurrent().Name,
                    FileSystemRights.FullControl, AccessControlType.Allow);
                FileSecurity fileSecurity = new();
                fileSecurity.SetAccessRule(accessRule);
                // Protection turns inheritance off and drops inherited rules, so the new file
                // carries just the single rule above.
                fileSecurity.SetAccessRuleProtection(true, false);
                using FileStream fStream = fInfo.Create(FileMode.Create, FileSystemRights.ReadAndExecute | FileSystemRights.Modify | FileSystemRights.Write | FileSystemRights.ChangePermissions, FileShare.None, 4096, FileOptions.None, fileSecurity);
                _doc.Save(fStream);
            }
        }

        /// <summary>
        /// Unlike `Open`, this always truncates the file to an empty `&lt;data&gt;` root, losing
        /// any stored entries, and does not create a missing directory.
        /// </summary>
        public void OpenDestroy(string openString)
        {
            _filename = openString;
            _doc = new XmlDocument();
            try
            {
                string[] rootText = { "<?xml version=\"1.0\" ?>", "<data />" };
                System.IO.File.WriteAllLines(_filename, rootText);
                // With no resolver and DTDs prohibited, a file containing a DTD fails to load
                // instead of being processed.
                _doc.XmlResolver = null;
                XmlReaderSettings readerSettings = new()
                {
                    DtdProcessing = DtdProcessing.Prohibit,
                    XmlResolver = null
                };
                using XmlReader xmlReader = XmlReader.Create(_filename, readerSettings);
                _doc.Load(xmlReader);
            }
            catch
            {
                throw;
            }
        }

        public void Open(string openString)
        {
            _filename = openString;
            _doc = new XmlDocument();
            // A missing file, and its directory if needed, is created holding just the declaration
            // and an empty root.
            if (!System.IO.File.Exists(_filename))
            {
                string directory = System.IO.Path.GetDirectoryName(_filename);
                string[] rootText = { "<?xml version=\"1.0\" ?>", "<data />" };
                if (!string.IsNullOrEmpty(directory) && !System.IO.Directory.Exists(directory))
                {
                    _ = System.IO.Directory.CreateDirectory(directory);
                }
                System.IO.File.WriteAllLines(_filename, rootText);
            }
            _doc.XmlResolver = null;
            XmlReaderSettings readerSettings = new XmlReaderSettings()
            {
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null
            };
            using (XmlReader xmlReader = XmlReader.Create(_filename, readerSettings))
            {
                _doc.Load(xmlReader);
            }
        }
        #endregion public methods

        #region private methods

        /// <summary>
        /// Only spaces and backslashes become underscores, so `my key\a` becomes `my_key_a`; other
        /// characters pass through unchanged.
        /// </summary>
        private static string FixId(string id)
        {
            id = id.Replace(' ', '_');
            return id.Replace('\\', '_');
        }

        // NOTE: I could use XPath... but this is simpler.
        private XmlElement FindNode(string id)
        {
            XmlElement element = null;

            try
            {
                // Assumes the declaration is the first node and the root comes right after it, as
                // in files written by `Open` and `OpenDestroy`.
                XmlNode node = _doc.FirstChild.NextSibling;
                node = node?.FirstChild;
                while (node != null)
                {
                    if (node.GetType().Equals(typeof(XmlElement)))
                    {
                        XmlElement curNode = (XmlElement)node;
                        // The match ignores case, so ids `Key` and `KEY` refer to the same
                        // element.
                        if (curNode.Name.Equals(id, StringComparison.CurrentCultureIgnoreCase))
                        {
                            element = curNode;
                            break;
                        }
                    }
                    node = node.NextSibling;
                }
            }
            catch (NullReferenceException)
            {
                // it is OK to just ignore this and return NULL.
            }

            return element;
        }

        /// <summary>
        /// Throws `KeyNotFoundException` for an unknown id; text that is not valid Base64 makes
        /// `Convert.FromBase64String` throw.
        /// </summary>
        public byte[] Read(string id)
        {
            id = FixId(id);
            var element = FindNode(id);
            if (element == null)
            {
                throw new KeyNotFoundException("Could not find " + id);
            }

            // `GetAttribute` returns an empty string when the attribute is absent, so plain
            // entries pass this check.
            if (element.GetAttribute("type").Equals("list", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new InvalidOperationException("data with given ID is a list");
            }

            string base64String = element.InnerText;
            return Convert.FromBase64String(base64String);
        }

        public List<byte[]> ReadList(string id)
        {
            id = FixId(id);
            var element = FindNode(id);
            if (element == null)
            {
                throw new KeyNotFoundException("Could not find " + id);
            }

            List<byte[]> lstRet = new();

            if (element.GetAttribute("type").Equals("list", StringComparison.InvariantCultureIgnoreCase))
            {
                // Each child's text is decoded in document order; a list with no items yields an
                // empty list.
                foreach (XmlNode itemNode in element.ChildNodes)
                {
                    string base64String = itemNode.InnerText;
                    byte[] data = Convert.FromBase64String(base64String);
                    lstRet.Add(data);
                }
            }
            else
            {
                throw new InvalidOperationException("data with given ID is not a list");
            }

            return lstRet;
        }

        /// <summary>
        /// Adds a new element or overwrites the text of an existing scalar, then saves at once.
        /// </summary>
        public void Write(string id, byte[] data)
        {
            string base64String = Convert.ToBase64String(data);
            id = FixId(id);

            var newElement = FindNode(id);
            if (newElement == null)
            {
                newElement = _doc.CreateElement(id);
                newElement.InnerText = base64String;
                _ = _doc.FirstChild.NextSibling?.AppendChild(newElement);
            }
            else
            {
                // A list keeps its kind; it cannot be overwritten with a scalar.
                if (newElement.GetAttribute("type").Equals("list", StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new InvalidOperationException("data with given ID is a list");
                }
                newElement.InnerText = base64String;
            }

            Write();
        }

        /// <summary>
        /// Replaces every item of an existing list or creates a new list; an existing scalar with
        /// this id throws.
        /// </summary>
        public void WriteList(string id, List<byte[]> data)
        {
            id = FixId(id);

            var theList = FindNode(id);
            if (theList == null)
            {
                theList = _doc.CreateElement(id);
                theList.SetAttribute("type", "list");
                _ = _doc.FirstChild.NextSibling?.AppendChild(theList);
            }
            else if (theList.GetAttribute("type").Equals("list", StringComparison.InvariantCultureIgnoreCase))
            {
                // `RemoveAll` clears attributes as well as children, so the list marker must be
                // set again.
                theList.RemoveAll();
                theList.SetAttribute("type", "list");
            }
            else
            {
                throw new InvalidOperationException("data with given ID is not a list");
            }

            // A null list is stored as an empty list element.
            if (data != null)
            {
                foreach (byte[] curData in data)
                {
                    string base64String = Convert.ToBase64String(curData);
                    XmlElement itemNode = _doc.CreateElement("listitem");
                    itemNode.InnerText = base64String;
                    _ = theList.AppendChild(itemNode);
                }
            }

            Write();
        }

        /// <summary>
        /// The removal only changes the in-memory document; it reaches disk at the next `Write`,
        /// `WriteList` or `Close`. An unknown id does nothing.
        /// </summary>
        public void Delete(string id)
        {
            id = FixId(id);

            var doomedNode = FindNode(id);
            _ = doomedNode?.ParentNode?.RemoveChild(doomedNode);
        }

        /// <summary>
        /// Works on the two given paths and does not touch `_filename` or the loaded document.
        /// </summary>
        public bool Move(string currentFilePath, string newFilePath)
        {
            bool blnReturn = false;

            if (System.IO.File.Exists(currentFilePath))
            {
                try
                {
                    string destDir = System.IO.Path.GetDirectoryName(newFilePath);
                    if (!string.IsNullOrEmpty(destDir) && !System.IO.Directory.Exists(destDir))
                    {
                        _ = System.IO.Directory.CreateDirectory(destDir);
                    }
                    // This call throws `IOException` if the destination exists; that error and
                    // others not caught below propagate, while file-not-found and
                    // directory-not-found errors return false.
                    System.IO.File.Move(currentFilePath, newFilePath);
                    blnReturn = true;
                }
                catch (FileNotFoundException)
                {
                    // NOP
                }
                catch (DirectoryNotFoundException)
                {
                    // NOP
                }
            }

            return blnReturn;
        }

        #endregion private methods

        #region IDisposable Support
        /// <summary>
        /// Makes `Dispose` call `Close` only once, however many times it is invoked.
        /// </summary>
        private bool _disposedValue; // To detect redundant calls


        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    Close();
                }

                _disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // There is no finalizer, so this call simply skips finalization for the object.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
