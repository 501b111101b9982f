// Stand-in for the community XMLReader/XMLNode helper: parses XML text into a tree of nodes.
// read() returns a container node whose children are the top-level elements; parsing is done by System.Xml.
using System.Collections.Generic;
using System.IO;
using System.Xml;

public class XMLNode
{
	public string tagName;
	public Dictionary<string, string> attributes = new Dictionary<string, string>();
	public List<XMLNode> children = new List<XMLNode>();
	public string value = "";
	public XMLNode parentNode;
}

public class XMLReader
{
	public XMLNode read(string xml)
	{
		XMLNode root = new XMLNode { tagName = "" };
		XmlReaderSettings s = new XmlReaderSettings {
			ConformanceLevel = ConformanceLevel.Fragment, IgnoreComments = true,
			IgnoreProcessingInstructions = true, DtdProcessing = DtdProcessing.Ignore };
		XMLNode cur = root;
		using (XmlReader r = XmlReader.Create(new StringReader(xml.TrimStart('\uFEFF')), s))
		{
			while (r.Read())
			{
				if (r.NodeType == XmlNodeType.Element)
				{
					XMLNode n = new XMLNode { tagName = r.Name, parentNode = cur };
					bool empty = r.IsEmptyElement;
					if (r.MoveToFirstAttribute())
					{
						do { n.attributes[r.Name] = r.Value; } while (r.MoveToNextAttribute());
						r.MoveToElement();
					}
					cur.children.Add(n);
					if (!empty) cur = n;
				}
				else if (r.NodeType == XmlNodeType.EndElement) cur = cur.parentNode ?? root;
				else if (r.NodeType == XmlNodeType.Text || r.NodeType == XmlNodeType.CDATA) cur.value += r.Value;
			}
		}
		return root;
	}
}
