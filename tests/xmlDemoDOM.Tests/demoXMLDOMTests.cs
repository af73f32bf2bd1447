/*
 * Runs the xmlDemoDOM program's own entry point against a generated LectureNote.xml and checks
 * what it prints to the console. Each test calls run, which builds a throwaway folder tree,
 * redirects the process-wide current directory and console output, invokes Main, then restores
 * both and deletes the folder. The assertions cover the tree walk, the element collections, the
 * XPath results, the node reader and the case where the file is absent.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace xmlDemo1
{
  public class demoXMLDOMTests
  {
    /// <summary>
    /// Sample document in which title occurs twice, once under the root and once nested in
    /// reference, so name lookups must return both matches in document order.
    /// </summary>
    const string note =
      "<LectureNote course=\"c1\"><title>T1</title><topic>P</topic>" +
      "<reference><title>T2</title><author>A</author></reference></LectureNote>";

    // runs the program's own Main two folders below a temporary folder
    // that holds LectureNote.xml (when xml is not null), and returns what it printed
    private static string run(string xml)
    {
      // A fresh GUID folder per call keeps parallel or repeated runs from sharing files.
      string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
      string work = Directory.CreateDirectory(Path.Combine(root, "bin", "Debug")).FullName;
      if(xml != null)
        File.WriteAllText(Path.Combine(root, "LectureNote.xml"), xml);
      string cwd = Directory.GetCurrentDirectory();
      TextWriter stdout = Console.Out;
      StringWriter output = new StringWriter();
      try
      {
        // Current directory and Console.Out belong to the whole process, so the finally block
        // restores them even when Main throws.
        Directory.SetCurrentDirectory(work);
        Console.SetOut(output);
        // Main receives an empty argument array; an exception it throws reaches the test wrapped
        // in TargetInvocationException.
        Assembly.Load("xmlDemoDOM").EntryPoint.Invoke(null, new object[] { new string[0] });
      }
      finally
      {
        Console.SetOut(stdout);
        Directory.SetCurrentDirectory(cwd);
        Directory.Delete(root, true);
      }
      return output.ToString();
    }

    [Fact]
    public void walkPrintsElementsAttributesAndText()
    {
      string output = run(note);
      Assert.Contains("node: LectureNote\n  attr: course=c1", output);
      Assert.Contains("node: title\n  text: T1", output);
    }

    [Fact]
    public void collectionsShowTitlesThenAllElementNames()
    {
      string output = run(note);
      Assert.Contains("\"title\"\n  name: title\n  text: T1\n  name: title\n  text: T2\n", output);
      Assert.Contains("all nodes\n  name: LectureNote\n  name: title\n  name: topic" +
        "\n  name: reference\n  name: title\n  name: author\n", output);
    }

    [Fact]
    public void xpathShowsReferenceChildrenThenTextOfRootChildren()
    {
      string output = run(note);
      Assert.Contains("reference node:\n  tag: title\n  tag: author\n", output);
      Assert.Contains("root node\n  tag: title\n  val: T1\n  tag: topic\n  val: P\n", output);
    }

    [Fact]
    public void nodeReaderShowsTypeWithTagOrValue()
    {
      string output = run(note);
      Assert.Contains("type : Element\n  tag  : LectureNote", output);
      Assert.Contains("type : Text\n  value: T1", output);
    }

    [Fact]
    public void missingFilePrintsMessage()
    {
      // Passing null writes no XML, so Main runs with the file absent.
      Assert.Contains("Could not find file", run(null));
    }
  }
}
