/*
 * Reads and writes XML in two ways: XmlSerializer round-trips whole objects through files or byte
 * arrays, and XmlDocument-based methods load a file, find nodes by XPath, insert, update or delete
 * nodes and attributes, and save the file back. Most of the document-based methods assign the
 * shared static fields xmldoc, xmlnode and xmlelem. After such a call, xmldoc holds the document
 * that call built, loaded or was given, and concurrent calls overwrite each other's values.
 * InsertNode and AppentNode build the new element through SetAttributes and SetNodes, and
 * UpdateNode hands the selected children to UpdateNodes. Failures are logged through LogHelper,
 * then rethrown, wrapped, or turned into false, null or an empty result, depending on the method.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using Common.Model;
using Common.Log;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace Commom.Helper
{
    public static class XmlHelper
    {
        //完整的xml操作类
        public static XmlDocument xmldoc;
        /// <summary>
        /// Set by DeleteNodes to the node it clears and by SetNodes while it builds child elements.
        /// </summary>
        private static XmlNode xmlnode;
        /// <summary>
        /// Holds the element being built by InsertNode or AppentNode, or the element being changed
        /// inside UpdateNodes.
        /// </summary>
        private static XmlElement xmlelem;

        /// <summary>
        /// 反序列化对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path">xml文件路径</param>
        public static bool DeSerializeData<T>(string path, ref T param)
        {
            try
            {
                // The serializer is built from the runtime type of param, not from T, so param
                // must be a non-null instance of the expected class; a null param ends in the
                // catch and the method returns false. For example, with T as object and param an
                // instance of some settings class, the file is read as that settings class.
                Type type = param.GetType();
                XmlSerializer xmldes = new XmlSerializer(type);
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    param = (T)xmldes.Deserialize(fs);
                }
            }
            catch (Exception ex)
            {
                // Unlike the byte overload, a missing file or malformed XML here is logged and
                // reported as false instead of being thrown.
                LogHelper.WriteLog("XmlHelper.DeSerializeData", ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 反序列化对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="bytes">xml数据</param>
        public static bool DeSerializeData<T>(byte[] bytes, ref T param)
        {
            try
            {
                // Same runtime-type rule as the file overload, but every failure is logged and
                // rethrown as a plain Exception whose message carries the original one, so this
                // method never returns false.
                Type type = param.GetType();
                XmlSerializer xmldes = new XmlSerializer(type);
                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    param = (T)xmldes.Deserialize(ms); ;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.DeSerializeData", ex);
                throw new Exception(string.Format("反序列化失败:{0}", ex.Message));
            }
            return true;
        }

        /// <summary>
        /// 把对象序列化并且记录在文件中
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path">文件路径</param>
        /// <param name="param">对象</param>
        public static bool SerializeData<T>(string path, T param)
        {
            try
            {
                // The target folder is created first, so a path into a folder that does not exist
                // yet can still be written.
                DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(path));
                if (!dir.Exists)
                {
                    dir.Create();
                }
                // Serializing by runtime type writes the members of the actual derived class
                // rather than only those declared on T.
                Type type = param.GetType();
                XmlSerializer xmldes = new XmlSerializer(type);
                // FileMode.Create truncates an existing file, so its old content is replaced, not
                // appended to.
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    xmldes.Serialize(fs, param);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.SerializeData", ex);
                // Failures are logged and rethrown wrapped, so the method either returns true or
                // throws.
                throw new Exception(string.Format("序列化失败:{0}", ex.Message));
            }
            return true;
        }
        public static bool SerializeData<T>(ref byte[] bytes, T param)
        {
            try
            {
                // Writes the XML into a memory stream and hands the resulting bytes back through
                // the ref parameter; the byte overload of DeSerializeData reads them back when its
                // param has the same runtime type.
                Type type = param.GetType();
                XmlSerializer xmldes = new XmlSerializer(type);
                using (MemoryStream ms = new MemoryStream())
                {
                    xmldes.Serialize(ms, param);
                    //序列化到内存流中取出
                    bytes = ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.SerializeData", ex);
                throw new Exception(string.Format("序列化失败:{0}", ex.Message));
            }
            return true;
        }

        /// <summary>
        /// 在硬盘上建立XML文件及其内容
        /// </summary>
        /// <param name="FileName">要保存的文件名</param>
        /// <param name="RootName">XML文件的根节点名称</param>
        /// <returns>返回所创建的XML文件对象</returns>
        public static XmlDocument CreateXmlDocument(string FileName, string RootName, string Encode = "utf-8")
        {
            try
            {
                // Builds a declaration with the given encoding and an empty root, saves it at once
                // and also leaves the document in the shared xmldoc. Example: RootName "Config"
                // with the default Encode gives a file holding only the declaration with encoding
                // utf-8 and an empty Config element.
                xmldoc = new XmlDocument();
                XmlDeclaration xmldecl;//加入XML的声明段落  
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", Encode, null);
                xmldoc.AppendChild(xmldecl);
                xmlelem = xmldoc.CreateElement("", RootName, "");
                xmldoc.AppendChild(xmlelem);
                xmldoc.Save(FileName);
                return xmldoc;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.CreateXmlDocument", ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 把节点插入到XML文件中 
        /// </summary>
        /// <param name="XmlFile">XML文件的路径</param>
        /// <param name="NewNodeName">新节点名</param>
        /// <param name="fatherNode">新节点所在的节点名   ex:"PrintFormatTemplet"</param>
        /// <param name="htAtt">新节点的属性集合</param>
        /// <param name="htSubNode">新节点的子节点集合</param>
        /// <returns></returns>
        public static bool InsertNode(string XmlFile, string NewNodeName, bool HasAttributes, string fatherNode, Hashtable htAtt, Hashtable htSubNode)
        {
            try
            {
                xmldoc = new XmlDocument();
                // Clearing the resolver keeps the loader from fetching external DTDs or entities
                // referenced by the file; the other loading methods do the same.
                xmldoc.XmlResolver = null;
                xmldoc.Load(XmlFile);
                //找到父节点
                XmlNodeList PNode = xmldoc.SelectNodes(fatherNode);
                //新建XML节点对象
                xmlelem = xmldoc.CreateElement(NewNodeName);
                //如果有属性
                if (htAtt != null && HasAttributes)
                {
                    // Attributes are set only when HasAttributes is true and htAtt is non-null;
                    // child elements are added in both branches, and a null htSubNode simply adds
                    // none.
                    SetAttributes(xmlelem, htAtt);
                    SetNodes(xmlelem.Name, xmldoc, xmlelem, htSubNode);
                }
                else
                {
                    SetNodes(xmlelem.Name, xmldoc, xmlelem, htSubNode);
                }
                // The new element goes under the last node matched by fatherNode; if nothing
                // matches, Count - 1 is -1, Item returns null, and the append fails into the
                // catch, so the file is left unsaved.
                PNode.Item(PNode.Count - 1).AppendChild(xmlelem);
                // The whole document is written back to the same path, and this only happens after
                // every earlier step succeeded.
                xmldoc.Save(XmlFile);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.InsertNode", ex);
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 把节点插入到XML文件中 
        /// </summary>
        /// <param name="xmlDocument">XML文件的路径</param>
        /// <param name="NewNodeName">新节点名</param>
        /// <param name="fatherNode">新节点所在的节点名   ex:"PrintFormatTemplet"</param>
        /// <param name="htAtt">新节点的属性集合</param>
        /// <param name="htSubNode">新节点的子节点集合</param>
        /// <returns></returns>
        public static XmlDocument AppentNode(this XmlDocument xmlDocument, string NewNodeName, bool HasAttributes, string fatherNode, Hashtable htAtt, Hashtable htSubNode)
        {
            try
            {
                // Works on the caller's document in memory and does not save it, so the caller
                // must save it, for example with SaveXML. The last-match rule and the failure on
                // no match are the same as in InsertNode.
                xmldoc = xmlDocument;
                //找到父节点
                XmlNodeList PNode = xmldoc.SelectNodes(fatherNode);
                //新建XML节点对象
                xmlelem = xmldoc.CreateElement(NewNodeName);
                //如果有属性
                if (htAtt != null && HasAttributes)
                {
                    SetAttributes(xmlelem, htAtt);
                    SetNodes(xmlelem.Name, xmldoc, xmlelem, htSubNode);
                }
                else
                {
                    SetNodes(xmlelem.Name, xmldoc, xmlelem, htSubNode);
                }
                PNode.Item(PNode.Count - 1).AppendChild(xmlelem);
                return xmldoc;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.AppentNode", ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 更新XML文件中的某一节点
        /// </summary>
        /// <param name="XmlFile">XML文件的路径</param>
        /// <param name="fatherNode">父节点名 ex:</param>
        /// <param name="htAtt">更新的属性集合</param>
        /// <param name="htSubNode">更新的子节点集合</param>
        /// <returns></returns>
        public static bool UpdateNode(string XmlFile, string fatherNode, Hashtable htAtt, Hashtable htSubNode)
        {
            try
            {
                xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(XmlFile);
                // Only the first node matched by fatherNode is used, and a missing match throws a
                // NullReferenceException, which is logged and rethrown. All of that node's direct
                // children are handed to UpdateNodes.
                XmlNodeList root = xmldoc.SelectSingleNode(fatherNode).ChildNodes;
                UpdateNodes(root, htAtt, htSubNode);
                xmldoc.Save(XmlFile);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.UpdateNode", ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除节点及其所有子节点
        /// </summary>
        /// <param name="XmlFile"></param>
        /// <param name="fatherNode"></param>
        /// <returns></returns>
        public static bool DeleteNodes(string XmlFile, string fatherNode)
        {
            try
            {
                xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(XmlFile);
                xmlnode = xmldoc.SelectSingleNode(fatherNode);
                // RemoveAll clears the node's children and attributes but keeps the node itself in
                // the document.
                xmlnode.RemoveAll();
                xmldoc.Save(XmlFile);
                return true;
            }
            catch (XmlException ex)
            {
                // Only XmlException is caught here; a missing file, an unmatched path or other
                // errors reach the caller without being logged.
                LogHelper.WriteLog("XmlHelper.DeleteNodes", ex);
                throw new XmlException(ex.Message);
            }
        }

        /// <summary>
        /// 通过Xpath删除给定Xml文档中的节点
        /// </summary>
        /// <param name="xmlFileName">XML文件名</param>
        /// <param name="xpath">Xpath</param>
        /// <returns>删除操作状态  True /False</returns>
        /// <exception cref="System.Exception">异常处理</exception>
        public static bool DeleteXmlNodeByXPath(string xmlFileName, string xpath)
        {
            bool result = false;
            xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.Load(xmlFileName);
                // Only the first match is removed, together with its subtree. With no match the
                // file is still saved and true is returned, so true does not mean a node was
                // removed.
                XmlNode xn = xmldoc.SelectSingleNode(xpath);
                // The parent check skips a match that has no parent, such as an attribute node
                // selected by the XPath.
                if (xn != null && xn.ParentNode != null)
                {
                    xn.ParentNode.RemoveChild(xn);
                }
                xmldoc.Save(xmlFileName);
                result = true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.DeleteXmlNodeByXPath", ex);
                throw;
            }
            return result;
        }

        /// <summary>
        /// 通过Xpath删除特定属性节点值
        /// </summary>
        /// <param name="xmlFileName">XML文件名</param>
        /// <param name="xpath">Xpath</param>
        /// <param name="xmlAttribute">属性名</param>
        /// <returns>删除操作状态  True /False</returns>
        /// <exception cref="System.Exception">异常处理</exception>
        public static bool DeleteXmlAttributeByXPath(string xmlFileName, string xpath, string xmlAttributeName)
        {
            bool result = false;
            bool IsRetrived = false;
            xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.Load(xmlFileName);
                XmlNode xn = xmldoc.SelectSingleNode(xpath);
                XmlAttribute xmlAttribute = null;
                if (xn != null)
                {
                    foreach (XmlAttribute xa in xn.Attributes)
                    {
                        // Names are compared case-insensitively, so "ID" removes an attribute
                        // written as "id"; only the first such attribute is removed.
                        if (xa.Name.ToLower() == xmlAttributeName.ToLower())
                        {
                            xmlAttribute = xa;
                            IsRetrived = true;
                            break;
                        }
                    }
                    if (IsRetrived == true)
                    {
                        xn.Attributes.Remove(xmlAttribute);
                    }

                }
                // The file is saved and true is returned even when the node or the attribute was
                // not found.
                xmldoc.Save(xmlFileName);
                result = true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.DeleteXmlAttributeByXPath", ex);
                throw;
            }
            return result;
        }

        /// <summary>
        /// 通过Xpath删除制定整Xml节点下的全部属性节点
        /// </summary>
        /// <param name="xmlFileName">XML文件名</param>
        /// <param name="xpath">Xpath</param>
        /// <returns>删除操作状态 True / False</returns>
        /// <exception cref="System.Exception">异常处理</exception>
        public static bool DeleteAllXmlAttributeByXPath(string xmlFileName, string xpath)
        {
            bool result = false;
            xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.Load(xmlFileName);
                XmlNode xn = xmldoc.SelectSingleNode(xpath);
                if (xn != null)
                {
                    // Only the attributes of the first matched node are removed; its child
                    // elements and text stay.
                    xn.Attributes.RemoveAll();
                }

                xmldoc.Save(xmlFileName);
                result = true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.DeleteAllXmlAttributeByXPath", ex);
                throw;
            }
            return result;
        }


        /// <summary>
        /// 为节点设置属性值
        /// </summary>
        /// <param name="xe">节点</param>
        /// <param name="htAttribute">属性集合</param>
        private static void SetAttributes(XmlElement xe, Hashtable htAttribute)
        {
            // Each key becomes an attribute name and each value becomes its text through ToString,
            // so a null value in the table throws.
            foreach (DictionaryEntry de in htAttribute)
            {
                xe.SetAttribute(de.Key.ToString(), de.Value.ToString());
            }
        }
        /// <summary>
        /// 为节点加入子节点
        /// </summary>
        /// <param name="rootNode">父节点名称</param>
        /// <param name="XmlDoc">XML文件对象</param>
        /// <param name="rootXe">根节点</param>
        /// <param name="htNodes">节点集合</param>
        private static void SetNodes(string rootNode, XmlDocument XmlDoc, XmlElement rootXe, Hashtable SubNodes)
        {
            // A null collection adds no children, so callers can insert an element that has no
            // children.
            if (SubNodes == null)
                return;
            // Each entry becomes a child element named by its key, with the value's string as its
            // text. Hashtable enumeration does not follow insertion order, so the children may
            // appear in any order.
            foreach (DictionaryEntry de in SubNodes)
            {
                xmlnode = XmlDoc.SelectSingleNode(rootNode);
                XmlElement xe = XmlDoc.CreateElement(de.Key.ToString());
                xe.InnerText = de.Value.ToString();
                rootXe.AppendChild(xe);
            }
        }

        /// <summary>
        /// 更新节点及其节点属性
        /// </summary>
        /// <param name="root">节点列表</param>
        /// <param name="htAtt">属性列表</param>
        /// <param name="htSubNode">子节点</param>
        private static void UpdateNodes(XmlNodeList root, Hashtable htAtt, Hashtable htSubNode)
        {
            // Each direct child is cast to XmlElement, so a text or comment child under fatherNode
            // throws InvalidCastException into the caller's catch.
            foreach (XmlNode xn in root)
            {
                xmlelem = (XmlElement)xn;
                //如果当前节点有属性
                if (xmlelem.HasAttributes)
                {
                    // Existing attributes are only overwritten, never added: a key the element
                    // lacks is ignored, and an element with no attributes at all is skipped. htAtt
                    // must be non-null whenever any child has attributes.
                    foreach (DictionaryEntry de in htAtt)
                    {
                        if (xmlelem.HasAttribute(de.Key.ToString()))
                        {
                            xmlelem.SetAttribute(de.Key.ToString(), de.Value.ToString());
                        }
                    }
                }
                if (xmlelem.HasChildNodes)
                {
                    XmlNodeList xnl = xmlelem.ChildNodes;
                    // Only grandchildren of fatherNode are compared with the htSubNode keys, by
                    // exact name, and a match has its text replaced; each grandchild is also cast
                    // to XmlElement. Example: for <cfg><item id="1"><name>a</name></item></cfg>
                    // with htAtt {id:"2", x:"9"} and htSubNode {name:"b"}, item gets id="2" and no
                    // x attribute, and name gets the text b.
                    foreach (XmlNode xn1 in xnl)
                    {
                        XmlElement xe = (XmlElement)xn1;
                        foreach (DictionaryEntry de in htSubNode)
                        {
                            if (xe.Name == de.Key.ToString())
                            {
                                xe.InnerText = de.Value.ToString();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 通过Xpath获得特定的xmlNode对象
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public static XmlNode GetXmlNodeByXpath(string xmlFileName, string xpath)
        {
            xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.Load(xmlFileName);
                // The returned node still belongs to the loaded document; null means either a load
                // failure, which is logged, or no match.
                XmlNode xn = xmldoc.SelectSingleNode(xpath);
                return xn;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.GetXmlNodeByXpath", ex);
                return null;
            }
        }

        /// <summary>
        /// 通过Xpath获得XmlNodeList对象
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <param name="xpath"></param>
        /// <returns></returns>
        public static XmlNodeList GetXmlNodeListByXpath(string xmlFileName, string xpath)
        {
            xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.Load(xmlFileName);
                // A load failure is logged and gives null, while a valid file with no match gives
                // an empty list.
                XmlNodeList xnl = xmldoc.SelectNodes(xpath);
                return xnl;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.GetXmlNodeListByXpath", ex);
                return null;
            }
        }

        /// <summary>
        /// 获取多语言资源文件List
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <param name="xpath"></param>
        /// <returns></returns>
        public static List<Tuple<string, string>> GetXmlNodeListByXpathFromLang(string xmlFileName, string xpath)
        {
            xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            try
            {
                List<Tuple<string, string>> list = new List<Tuple<string, string>>();
                xmldoc.Load(xmlFileName);
                // The root is taken as the document's second top-level node. That node is the root
                // element when the file begins with an XML declaration directly followed by the
                // root; otherwise the lookup fails or reads the wrong node. Any exception yields
                // null.
                var rootChildNodes = xmldoc.ChildNodes[1].ChildNodes;
                foreach (XmlNode node in rootChildNodes)
                {
                    if (node.Attributes != null && node.Attributes.Count > 0)
                    {
                        // An entry counts only when its first attribute is named x:key in any
                        // letter case. Example: <s x:Key="Title">Hello</s> adds the pair ("Hello",
                        // "Title"), with the text first and the key second.
                        if (node.Attributes[0].Name.ToLower().Equals("x:key"))
                        {
                            string key = node.Attributes[0].Value;
                            string value = node.InnerText;
                            Tuple<string, string> tuple = new Tuple<string, string>(value, key);
                            list.Add(tuple);
                        }

                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.GetXmlNodeListByXpath", ex);
                return null;
            }
        }

        /// <summary>
        /// 通过Xpath查询Xml节点属性
        /// </summary>
        /// <param name="xmlFileName">XML文件名</param>
        /// <param name="xpath">Xpath</param>
        /// <param name="xmlAttribute">节点属性</param>
        /// <returns></returns>
        public static XmlAttribute GetXmlAttribute(string xmlFileName, string xpath, string xmlAttributeName)
        {
            string result = string.Empty;
            xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            XmlAttribute xmlAttribute = null;
            try
            {
                xmldoc.Load(xmlFileName);
                XmlNode xn = xmldoc.SelectSingleNode(xpath);

                if (xn != null)
                {
                    if (xn.Attributes.Count > 0)
                    {
                        // The name lookup is case-sensitive and gives null when the attribute is
                        // absent. Null is also returned when no node matches or the node has no
                        // attributes, while load errors are logged and rethrown.
                        xmlAttribute = xn.Attributes[xmlAttributeName];
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.GetXmlAttribute", ex);
                throw;
            }
            return xmlAttribute;
        }

        /// <summary>
        /// 通过Xpath查询指定xml中节点属性
        /// </summary>
        /// <param name="xml">xml</param>
        /// <param name="xpath">Xpath</param>
        /// <param name="xmlAttributeName">节点属性</param>
        /// <returns></returns>
        public static string GetXmlAttributeByXml(string xml, string xpath, string xmlAttributeName)
        {
            string result = string.Empty;
            xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            try
            {
                // Parses XML text held in the string rather than reading a file.
                xmldoc.LoadXml(xml);
                XmlNode xn = xmldoc.SelectSingleNode(xpath);

                if (xn != null)
                {
                    if (xn.Attributes.Count > 0)
                    {
                        // When the node has attributes but not the named one, the indexer gives
                        // null and reading Value throws, which is logged and rethrown. An
                        // unmatched node, or one without attributes, gives an empty string.
                        return xn.Attributes[xmlAttributeName].Value;
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.GetXmlAttribute", ex);
                throw;
            }
            return "";
        }

        /// <summary>
        /// The values of one attribute on each child element of the root element of an XML text.
        /// </summary>
        public static string[] GetXmlDogIdsByXml(string xml, string rootName, string attributeName)
        {
            // Uses a local document and leaves the shared xmldoc untouched; parse errors reach the
            // caller without logging.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNode root = doc.SelectSingleNode(rootName);
            // rootName is evaluated as an XPath expression, and one that matches nothing gives an
            // empty array instead of null.
            if (root == null) return new string[0];
            // Only direct element children are read; text nodes and elements lacking the attribute
            // are skipped. Example: <r><d id="a"/><d/><d id="b"/></r> with rootName "r" and
            // attributeName "id" gives ["a", "b"].
            return root.ChildNodes.OfType<XmlElement>().Where(e => e.HasAttribute(attributeName)).Select(e => e.GetAttribute(attributeName)).ToArray();
        }

        /// <summary>
        /// 通过Path获得xmlDocument对象
        /// </summary>
        /// <param name="xmlPath"></param>
        /// <returns></returns>
        public static XmlDocument GetXmlDocument(string xmlPath)
        {
            xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.Load(xmlPath);
                // A load failure is logged and gives null, so callers must check the result before
                // using it.
                return xmldoc;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.GetXmlDocument", ex);
                return null;
            }
        }

        /// <summary>
        /// Extension that writes an in-memory document, such as one built with AppentNode or loaded
        /// by GetXmlDocument; an error is logged and reported as false rather than thrown.
        /// </summary>
        public static bool SaveXML(this XmlDocument xml, string path)
        {
            try
            {
                xml.Save(path);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.SaveXML", ex);
                return false;
            }
        }

        public static string Test(string xmlContent)
        {
            string path = "D://1.xml";
            string str = System.IO.File.ReadAllText(path);
            // Re-serializes xmlContent with tab indentation and the platform's line breaks, prints
            // the result to the console and returns the formatted text.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "\t";
            settings.NewLineChars = Environment.NewLine;
            //格式化Xml字符串||格式化时多了一个空格
            System.IO.StringWriter sw = new System.IO.StringWriter();
            XmlWriter xw = XmlWriter.Create(sw, settings);
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml(xmlContent);
            xd.WriteTo(xw);
            // Flush pushes the writer's buffered output into the StringWriter before its text is
            // read; without it the result could be empty or cut short.
            xw.Flush();
            String Result = sw.ToString();
            Console.WriteLine(Result);
            return Result;
        }

        public static List<HardwareInfo> ReadFromFile(string strFilePath)
        {
            try
            {
                // The file is opened for reading only, so a file that cannot be written can still
                // be read.
                using (System.IO.Stream stream = new System.IO.FileStream(strFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // The file must hold a serialized list of HardwareInfo. A missing file or any
                    // parse failure is logged and returns an empty list, so an empty result does
                    // not tell these cases apart from a file with no entries.
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<HardwareInfo>));
                    return (List<HardwareInfo>)xmlSerializer.Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlHelper.ReadFromFile",ex);
                return new List<HardwareInfo>();
            }
        }
    }
}
