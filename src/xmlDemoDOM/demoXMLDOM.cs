/*
 * This package demonstrates the Microsoft .Net DOM classes
 * for reading, interpreting, and querying Xml
 * documents.
 */

using System;
using System.Xml;
using System.Text;

namespace xmlDemo1
{
  /// <summary>
  /// Loads the same XML file three separate times and prints its contents to the console in three
  /// ways: a recursive walk of the DOM tree, tag-name and XPath queries, and a flat pass with
  /// XmlNodeReader. Main runs the three demos in order inside one try block, so any load or query
  /// exception skips the demos after it and prints only its message. display starts a new indented
  /// line for each entry, while appendDisplay continues the current line.
  /// </summary>
  class demoXMLDOM
  {
    /// <summary>
    /// The rule is two characters longer than the title, so a 5-character title with "-" gets 7
    /// dashes above and below.
    /// </summary>
    private static void showTitle(string title, string ch)
    {
      int count = title.Length;
      StringBuilder temp = new StringBuilder();
      for(int i=0; i<count+2; ++i)
        temp.Append(ch);  // produces ----
      Console.WriteLine("\n {0}",temp);
      Console.WriteLine("  {0}",title);
      Console.WriteLine(" {0}",temp);
    }

    private static void display(string msg,object val)
    {
      // val.ToString() throws on a null val.
      Console.Write("\n  {0}: {1}", msg, val.ToString());
    }

    private static void appendDisplay(string msg, object val)
    {
      Console.Write("{0}{1}", msg, val.ToString());
    }

    private static void walkDOMtree(XmlNode node)
    {
      // Text nodes are named "#text" and print their value; every other node prints its name, and
      // Attributes is null for nodes that are not elements.
      if(node.Name != "#text")
      {
        display("\n  node",node.Name);
        XmlAttributeCollection attribColl = node.Attributes;
        if(attribColl != null)
        {
          foreach(XmlAttribute attrib in attribColl)
          {
            display("attr",attrib.Name);
            appendDisplay("=",attrib.Value);
          }
        }
      }
      else
        display("text",node.Value);

      XmlNodeList nodelist = node.ChildNodes;
      // Recursion goes as deep as the element nesting.
      foreach(XmlNode cNode in nodelist)
      {
        walkDOMtree(cNode);   // recursion
      }
    }

    private static void DemoXMLDom(string fileName)
    {
      XmlDocument myDoc = new XmlDocument();
      myDoc.Load(fileName);

      // Recursively walk document accessing each node

      showTitle("Recursively Walk XMLDOM to Access each Node", "-");
      // Starting at DocumentElement leaves out the XML declaration and any nodes outside the root.
      XmlNode docNode = myDoc.DocumentElement;
      walkDOMtree(docNode);
      Console.WriteLine("\n");

      showTitle("Use DOM to Access Collections of Nodes", "-");

      Console.Write("\n  Show each node with tagname \"title\"");
      XmlNodeList nodeList = myDoc.GetElementsByTagName("title");
      foreach(XmlNode elem in nodeList)
      {
        display("name",elem.Name);
        display("text",elem.InnerText);
      }
      Console.WriteLine("\n");

      Console.Write("\n  Show names of all nodes");
      // "*" matches every element in document order but no attributes or text.
      XmlNodeList nodeList2 = myDoc.GetElementsByTagName("*");
      foreach(XmlNode elem in nodeList2)
      {
        display("name",elem.Name);
      }
      Console.WriteLine("\n");
    }

    private static void DemoXPath(string fileName)
    {
      XmlDocument myDoc = new XmlDocument();
      myDoc.Load(fileName);

      // Use XPath query to select specific sets of nodes

      showTitle("Use XPath to select specific collections of nodes", "-");

      XmlNode top = myDoc.DocumentElement;

      // query for specific child nodes and show their tagnames
      XmlNode node = top.SelectSingleNode("/LectureNote/reference");
      Console.Write("\n  Names of children of reference node:");
      // SelectSingleNode returns null when the root has no reference child, so ChildNodes then
      // throws and Main catches it.
      foreach(XmlNode elem in node.ChildNodes)
      {
        display("tag",elem.Name);
      }
      Console.WriteLine("\n");

      // query for all text nodes and show their values
      Console.Write("\n  Text of children of the root node");
      // Only text directly inside the root's children is selected; text nested deeper is not.
      XmlNodeList nodeList = top.SelectNodes("/*/*/text()");
      foreach(XmlNode elem in nodeList)
      {
        display("tag",elem.ParentNode.Name);
        display("val",elem.Value);
      }
      Console.WriteLine("\n");
    }

    private static void DemoXmlNodeReader(string fileName)
    {
      XmlDocument myDoc = new XmlDocument();
      myDoc.Load(fileName);
      showTitle("Use XmlNodeReader to read each atom from XML doc", "-");

      // create node reader and walk nodes showing type, tag, and value

      XmlNodeReader reader = new XmlNodeReader(myDoc);
      while(reader.Read())
      {
        display("type ",reader.NodeType);
        // Name is empty for text and whitespace nodes, so their value prints instead.
        if(reader.Name != "")
          display("tag  ",reader.Name);
        else
          display("value",reader.Value);
      }
      Console.WriteLine("\n");
    }

    [STAThread]
    static void Main(string[] args)
    {
      showTitle("Demonstrate XmlDocument and XmlNodeReader", "=");
      try
      {
        // The relative path is resolved against the current working directory.
        DemoXMLDom("../../LectureNote.xml");
        DemoXPath("../../LectureNote.xml");
        DemoXmlNodeReader("../../LectureNote.xml");
      }
      catch(Exception ex)
      {
        System.Console.WriteLine("\n  {0}\n\n",ex.Message);
      }
    }
  }
}
