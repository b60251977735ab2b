/*
 * Wraps a parsed System.Xml document so callers walk '>' paths and read attributes. A name segment
 * replaces the list with the current node's children of that tag; a number makes that list entry
 * the current node and leaves the list unchanged. A path ending in a number therefore returns the
 * whole sibling list.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads the game data XML. GetNodeList walks a path such as "roots>0>child": a name takes the
/// children with that tag, a number picks one of them.
/// </summary>
public class XMLParser
{
    public XMLNode Parse(string text)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text);
        return new XMLNode(doc);
    }
}

public class XMLNodeList : List<XMLNode>
{
}

public class XMLNode
{
    XmlNode node;

    public XMLNode(XmlNode node)
    {
        this.node = node;
    }

    public XMLNodeList GetNodeList(string path)
    {
        XMLNodeList list = new XMLNodeList();
        XMLNode cur = this;
        foreach (string part in path.Split('>'))
        {
            int index;
            if (int.TryParse(part, out index))
            {
                // An index past the end, or a number before any name (when the list is still
                // empty), gives an empty list.
                if (index >= list.Count) return new XMLNodeList();
                cur = list[index];
                continue;
            }
            list = new XMLNodeList();
            foreach (XmlNode child in cur.node.ChildNodes)
            {
                if (child.Name == part) list.Add(new XMLNode(child));
            }
        }
        return list;
    }

    //"@attr" 取属性值，没有则为 null
    public string GetValue(string key)
    {
        // The document node from Parse has no attributes, so this returns null there.
        XmlAttribute attr = node.Attributes == null ? null : node.Attributes[key.TrimStart('@')];
        return attr == null ? null : attr.Value;
    }

    public int GetIntValue(string key)
    {
        string value = GetValue(key);
        // A missing attribute reads as 0; a non-numeric value makes int.Parse throw.
        return value == null ? 0 : int.Parse(value);
    }

    public uint GetUintValue(string key)
    {
        string value = GetValue(key);
        return value == null ? 0 : uint.Parse(value);
    }
}
