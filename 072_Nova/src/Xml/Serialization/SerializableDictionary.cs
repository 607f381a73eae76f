using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Nova.Xml.Serialization
{
    /// <summary>
    /// A dictionary the XmlSerializer can write and read (as part of a settings file): each pair
    /// is an "item" element holding a "key" and a "value" element, each serialized as its type.
    /// </summary>
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        private const string ItemName = "item";
        private const string KeyName = "key";
        private const string ValueName = "value";

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            // This must be checked before Read moves past the element. An empty <dictionary/> has
            // no end tag, so returning early keeps the ReadEndElement at the end from failing.
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            if (isEmpty)
            {
                return;
            }
            // Stops at the first node that is not an "item" element, which is expected to be the
            // dictionary's end tag.
            while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == ItemName)
            {
                reader.ReadStartElement(ItemName);
                reader.ReadStartElement(KeyName);
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement(ValueName);
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadEndElement();
                // Uses the indexer, so a repeated key keeps its last value instead of throwing.
                this[key] = value;
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            foreach (KeyValuePair<TKey, TValue> pair in this)
            {
                writer.WriteStartElement(ItemName);
                writer.WriteStartElement(KeyName);
                keySerializer.Serialize(writer, pair.Key);
                writer.WriteEndElement();
                writer.WriteStartElement(ValueName);
                valueSerializer.Serialize(writer, pair.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
