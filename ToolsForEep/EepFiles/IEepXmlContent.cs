using System.Xml.Linq;

namespace ToolsForEep.EepFiles
{
    /// <summary>
    /// A part of a model file that can give its content as an XML element.
    /// </summary>
    public interface IEepXmlContent
    {
        XElement Xml { get; }
    }
}
