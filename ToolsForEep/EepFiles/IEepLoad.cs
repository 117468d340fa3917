using System.IO;

namespace ToolsForEep.EepFiles
{
    /// <summary>
    /// A model file that is read from its file name or from a part of a stream.
    /// </summary>
    public interface IEepLoad
    {
        string FileName { get; set; }

        bool Load();

        bool LoadFromStream(Stream fs, long offset, long length);
    }
}
