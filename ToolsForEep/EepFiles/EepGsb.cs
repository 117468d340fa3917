/*
 * Reads a binary .gsb file into a name, a list of Achse records and a second name, and renders the
 * result as XML. Load opens FileName and hands the whole file to LoadFromStream, which reads the
 * fields in file order through the static ReadString and the Achse constructor. The Xml property
 * and SaveToXml render whatever was last loaded, and the records can be indexed, counted and
 * enumerated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace ToolsForEep.EepFiles
{
    public class EepGsb : IEnumerable<Achse>, IEepXmlContent, IEepLoad
    {
        #region member

        List<Achse> achsen = new List<Achse>();

        string fileName;
        string achsenName;
        string mod2Name;

        #endregion

        #region static methods

        /// <summary>
        /// Reads a 32-bit little-endian character count followed by that many characters, e.g. 03
        /// 00 00 00 41 42 43 gives ABC with a single-byte encoding; a null reader gives an empty
        /// string.
        /// </summary>
        internal static string ReadString(BinaryReader bR)
        {
            if (bR == null)
                return "";

            int nLength = bR.ReadInt32();

            if (nLength > Int32.MaxValue)
                throw new EndOfStreamException();

            StringBuilder sB = new StringBuilder();
            for (int i = 0; i < nLength; i++)
                sB.Append(bR.ReadChar());
            return sB.ToString();
        }

        #endregion

        #region public

        public Achse this[int index]
        {
            get
            {
                return achsen[index];
            }
        }

        public int Count
        {
            get { return achsen.Count; }
        }

        public string AchsenName
        {
            get { return achsenName; }
        }

        public string Mod2Name
        {
            get { return mod2Name; }
        }

        public void SaveToXml()
        {
            this.Xml.Save(Path.ChangeExtension(fileName, ".xml"));
        }

        #endregion

        #region IEepXmlContent members

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public bool Load()
        {
            if (String.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return false;

            using (FileStream fs = new
                  FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return LoadFromStream(fs, 0, fs.Length);
            }
        }

        /// <summary>
        /// Returns true also when fs is null or length is not positive, leaving the data unchanged;
        /// a truncated file raises EndOfStreamException, which is an IOException, so it returns
        /// false after the list was cleared and possibly partly refilled.
        /// </summary>
        public bool LoadFromStream(Stream fs, long offset, long length)
        {
            try
            {
                if (fs != null && length > 0)
                {
                    achsen.Clear();

                    fs.Seek(offset, SeekOrigin.Begin);
            
                    // Disposing the reader also closes fs, so the caller cannot read the stream
                    // again afterwards.
                    using (BinaryReader bR = new BinaryReader(fs, Encoding.Default))
                    {
                        this.achsenName = ReadString(bR);

                        int anzahl = bR.ReadInt32();
                        for (int i = 0; i < anzahl; i++)
                            this.achsen.Add(new Achse(bR));

                        // These two 32-bit values between the records and the second name are read
                        // only to move past them.
                        bR.ReadInt32();
                        bR.ReadInt32();

                        this.mod2Name = ReadString(bR).Replace("\0", "");
                    }
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Needs a prior load: XAttribute rejects a null value, and both names are null on a new
        /// instance.
        /// </summary>
        public XElement Xml
        {
            get
            {
                XElement gsb = new XElement("GSB");
                XElement basis = new XElement("Basis", 
                    new XAttribute("Achsenname", achsenName),
                    new XAttribute("AnzahlGekreuzt", achsen.Count),
                    new XAttribute("Mod2Name", mod2Name));

                foreach(Achse ach in achsen)
                    basis.Add(ach.Xml);

                gsb.Add(basis);

                return gsb;
            }
        }

        #endregion

        #region IEnumerable<Achse> Members

        public IEnumerator<Achse> GetEnumerator()
        {
            return achsen.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
