using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Nova.Xml
{
    public enum XmlVersion
    {
        Ver_1_0
    }

    public enum XmlEncodingMode
    {
        UTF8,
        Unicode
    }

    /// <summary>
    /// An XML file of nested levels: level 0 is the root element, and each deeper level is a list
    /// of elements named <see cref="_szScales"/>[level] under the element chosen one level up.
    /// An element is chosen by its position at every level (scaleIndex). Each element's data is
    /// its attributes; every change is saved to the file at once.
    /// </summary>
    public class XmlFile
    {
        public enum XmlFileFlag
        {
            Open,
            Create,
            OpenOrCreate
        }

        /// <summary>
        /// Element name for each level, at most eight levels. Find starts at level 1, so index 0 is
        /// not used for lookups. Each level used must be filled before any lookup.
        /// </summary>
        protected string[] _szScales = new string[8];
        private readonly string _path;
        private readonly Encoding _encoding;
        private readonly XmlDocument _doc = new XmlDocument();

        public XmlFile(string szXmlPathName, XmlFileFlag xmlFlag, string rootName, XmlVersion version,
            XmlEncodingMode encodingMode, out bool bSuccess)
        {
            _path = szXmlPathName;
            _encoding = encodingMode == XmlEncodingMode.UTF8 ? Encoding.UTF8 : Encoding.Unicode;
            bSuccess = false;
            try
            {
                // Open and OpenOrCreate load an existing file. Create always starts a new document
                // and replaces any existing file.
                if (xmlFlag != XmlFileFlag.Create && File.Exists(_path))
                {
                    _doc.Load(_path);
                }
                else if (xmlFlag != XmlFileFlag.Open)
                {
                    _doc.AppendChild(_doc.CreateXmlDeclaration("1.0", _encoding.WebName, null));
                    _doc.AppendChild(_doc.CreateElement(rootName));
                    Save();
                }
                // Open on a missing file reaches here with no root element and reports failure.
                bSuccess = _doc.DocumentElement != null;
            }
            catch (Exception)
            {
                bSuccess = false;
            }
        }

        private XmlElement Find(int level, int[] scaleIndex)
        {
            XmlElement element = _doc.DocumentElement;
            // scaleIndex[i] is the position among the same-named children at level i, and
            // scaleIndex[0] is ignored. For example, level 2 with {0,1,3} picks the second
            // _szScales[1] child of the root, then that child's fourth _szScales[2] child. Any
            // index out of range gives null.
            for (int i = 1; i <= level && element != null; i++)
            {
                element = element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == _szScales[i])
                    .ElementAtOrDefault(scaleIndex[i]);
            }
            return element;
        }

        private bool Save()
        {
            // Rewrites the whole file, indented, in the chosen encoding.
            using (var writer = new XmlTextWriter(_path, _encoding) { Formatting = Formatting.Indented })
            {
                _doc.Save(writer);
            }
            return true;
        }

        protected int GetXmlScaleChildCount(int level, int[] scaleIndex)
        {
            XmlElement element = Find(level, scaleIndex);
            return element?.ChildNodes.OfType<XmlElement>().Count(e => e.Name == _szScales[level + 1]) ?? 0;
        }

        protected bool GetXmlScaleElement(int level, int[] scaleIndex, out int attrCount, out string[] names, out string[] values)
        {
            XmlElement element = Find(level, scaleIndex);
            var attributes = element?.Attributes.Cast<XmlAttribute>().ToArray() ?? new XmlAttribute[0];
            attrCount = attributes.Length;
            names = attributes.Select(a => a.Name).ToArray();
            values = attributes.Select(a => a.Value).ToArray();
            return element != null;
        }

        protected bool AddXmlScaleElement(int level, int[] scaleIndex, int attrCount, string[] names, string[] values)
        {
            // The new element is appended last under the element found one level up, so its index
            // equals the earlier count of same-named children.
            XmlElement parent = Find(level - 1, scaleIndex);
            if (parent == null) return false;
            XmlElement element = _doc.CreateElement(_szScales[level]);
            for (int i = 0; i < attrCount; i++)
            {
                // Null values become empty attributes. names and values need at least attrCount
                // items.
                element.SetAttribute(names[i], values[i] ?? string.Empty);
            }
            parent.AppendChild(element);
            return Save();
        }

        protected bool RemoveXmlScaleElement(int level, int[] scaleIndex)
        {
            XmlElement element = Find(level, scaleIndex);
            // The root (level 0) is never removed.
            if (element == null || level == 0) return false;
            element.ParentNode.RemoveChild(element);
            return Save();
        }

        protected bool GetCommonNote(int level, int[] scaleIndex, string title, ref string value)
        {
            XmlElement element = Find(level, scaleIndex);
            if (element == null || !element.HasAttribute(title)) return false;
            value = element.GetAttribute(title);
            return true;
        }

        protected bool SetCommonNote(int level, int[] scaleIndex, string title, string value)
        {
            XmlElement element = Find(level, scaleIndex);
            if (element == null) return false;
            element.SetAttribute(title, value ?? string.Empty);
            return Save();
        }
    }
}
