/*
 * Writes a small binary model file with BinaryWriter in the order the loader reads it, then checks
 * the axis tree, values and XML that EepGsb gives back. WriteModel calls WriteAchse, which writes
 * through WriteMatrix and WriteString and recurses for sub-axes. Every matrix reuses the shared
 * static values. A second test expects Load to return false for a file that is missing or cut
 * short.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ToolsForEep.EepFiles;
using Xunit;

namespace Tests
{
    public class EepGsbTests
    {
        // Column order, as the file stores it: M11, M21, M31, M41, M12, ...
        static readonly float[] matrix = { 1, 0, 0, 0.0123449f, 0.123456f, 1, 0, 0.002f, 0, 0, 1, -0.5f, 0, 0, 0, 1 };

        /// <summary>
        /// A string is an Int32 count followed by its characters. BinaryWriter encodes chars as
        /// UTF-8 by default, so the count equals the byte count only for ASCII text such as these
        /// names.
        /// </summary>
        static void WriteString(BinaryWriter w, string text)
        {
            w.Write(text.Length);
            w.Write(text.ToCharArray());
        }

        /// <summary>
        /// Writes two zero ints and the 16 floats, then, with mitPosition, three floats and an int.
        /// The test later reads the 2.0 back as Stellung2 and the 4 as MatrixArt.
        /// </summary>
        static void WriteMatrix(BinaryWriter w, bool mitPosition)
        {
            w.Write(0);
            w.Write(0);
            foreach (float value in matrix)
                w.Write(value);
            if (!mitPosition)
                return;
            w.Write(1.0f);
            w.Write(2.0f);
            w.Write(3.0f);
            w.Write(4);
        }

        static void WriteAchse(BinaryWriter w, string name, string[] kopplungen, params string[] unterachsen)
        {
            w.Write(0);
            // Of these values the test checks -90 as MinStellung and the 3 as AchsenArt, whose
            // ToString gives "3" because the enum names no values.
            w.Write(90.0f);
            w.Write(-90.0f);
            w.Write(0.0f);
            w.Write(3);
            WriteMatrix(w, true);
            WriteMatrix(w, false);
            WriteMatrix(w, false);
            w.Write(2);
            w.Write(0);
            WriteMatrix(w, true);
            WriteMatrix(w, true);
            WriteString(w, name);
            // Sub-axes follow the name as a count and then each axis in full, written with no
            // couplings of its own.
            w.Write(unterachsen.Length);
            foreach (string unterachse in unterachsen)
                WriteAchse(w, unterachse, new string[0]);
            WriteString(w, "");
            // Couplings are a count, then for each one a name and a factor of 0.5, read back as
            // Achsenkopplungen.
            w.Write(kopplungen.Length);
            foreach (string kopplung in kopplungen)
            {
                WriteString(w, kopplung);
                w.Write(0.5f);
            }
            WriteString(w, "");
        }

        static string WriteModel()
        {
            string fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gsb");
            using (BinaryWriter w = new BinaryWriter(File.Create(fileName)))
            {
                WriteString(w, "Achsen");
                w.Write(2);
                WriteAchse(w, "Arm", new[] { "Kran" }, "Haken");
                WriteAchse(w, "Kran", new string[0]);
                w.Write(0);
                w.Write(0);
                // The trailing NUL characters are expected to be cut off, so Mod2Name reads as
                // Kran.3dm.
                WriteString(w, "Kran.3dm\0\0\0");
            }
            return fileName;
        }

        [Fact]
        public void LoadReadsTheTreeAndSaveToXmlWritesIt()
        {
            EepGsb gsb = new EepGsb();
            gsb.FileName = WriteModel();

            Assert.True(gsb.Load());
            Assert.Equal("Achsen", gsb.AchsenName);
            Assert.Equal("Kran.3dm", gsb.Mod2Name);
            Assert.Equal(new[] { "Arm", "Kran" }, gsb.Select(a => a.AchsenName));
            Achse arm = gsb[0];
            Assert.Equal("Haken", arm.Single().AchsenName);
            Assert.Empty(gsb[1]);
            Assert.Equal("3", arm.AchsenArt.ToString());
            Assert.Equal(-90.0f, arm.MinStellung);
            Assert.Equal("Kran", arm.Achsenkopplungen.Single().AchsenName);
            Assert.Equal(0.5f, arm.Achsenkopplungen[0].Kopplungsfaktor);
            Assert.Equal(2, arm.Bewegung.Count);
            Assert.Equal(4, arm.Bewegung[1].MatrixArt);
            Assert.Equal(2.0f, arm.EinheitsMatrix.Stellung2);

            Matrix m = arm.PositionUndAusrichtungsMatrix.Matrix;
            // The stored values are expected back rounded and scaled. M12 0.123456 becomes
            // 0.12346, and the translation row is multiplied by 1000 and rounded, so M41 0.0123449
            // reads as 12.34 and M43 -0.5 as -500. xUnit compares these doubles after rounding
            // both to four places.
            Assert.Equal(0.12346f, m.M12);
            Assert.Equal(12.34, m.M41, 4);
            Assert.Equal(2.0, m.M42, 4);
            Assert.Equal(-500.0, m.M43, 4);
            Assert.Equal(1.0f, m.M44);
            Matrix translation = arm.PositionUndAusrichtungsMatrix.TranslationMatrix;
            // The translation matrix is expected to keep identity entries plus the row-four
            // offset, while the rotation matrix has a zero M41.
            Assert.Equal(new[] { 1.0f, 0.0f, 12.34f }, new[] { translation.M11, translation.M12, translation.M41 });
            Assert.Equal(0.0f, arm.PositionUndAusrichtungsMatrix.RotationMatrix.M41);

            gsb.SaveToXml();
            XElement basis = XDocument.Load(Path.ChangeExtension(gsb.FileName, ".xml")).Root.Element("Basis");
            Assert.Equal("Kran.3dm", (string)basis.Attribute("Mod2Name"));
            Assert.Equal("2", (string)basis.Attribute("AnzahlGekreuzt"));
            XElement armXml = basis.Elements("Achse").First();
            Assert.Equal("3", (string)armXml.Attribute("AchsenArt"));
            Assert.Equal("Haken", (string)armXml.Element("Achse").Attribute("Name"));
            Assert.Equal("0.5", (string)armXml.Element("AchsenKopplung").Element("Kopplung").Attribute("Faktor"));
            Assert.Equal(2, armXml.Element("Bewegung").Element("Schritt").Elements("Matrix").Count());
            XElement row4 = armXml.Element("PositionsMatrix").Element("Matrix").Elements("Row").Last();
            Assert.Equal(12.34f, (float)row4.Attribute("Col1"));
            Assert.Equal("4", (string)armXml.Element("PositionsMatrix2").Element("Matrix").Attribute("MatrixArt"));
        }

        [Fact]
        public void LoadGivesFalseForAMissingOrTruncatedFile()
        {
            EepGsb gsb = new EepGsb();
            gsb.FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gsb");
            Assert.False(gsb.Load());

            gsb.FileName = WriteModel();
            using (FileStream fs = new FileStream(gsb.FileName, FileMode.Open))
                fs.SetLength(fs.Length / 2);
            Assert.False(gsb.Load());
        }
    }
}
