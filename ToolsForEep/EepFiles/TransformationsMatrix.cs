/*
 * Reads a 4x4 transformation matrix from a binary reader and splits it into a translation part and
 * a rotation part, with an XML rendering of the full matrix. TransformationsMatrix consumes two
 * 32-bit values and sixteen floats; TransformationsMatrixMitPosition reads the same block through
 * the base constructor and then three floats and one integer more. MatrixRow is a separate holder
 * of four floats.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace ToolsForEep.EepFiles
{
    public class MatrixRow
    {
        /// <summary>
        /// Holds exactly four values; the indexer accepts 0 to 3 and throws
        /// IndexOutOfRangeException otherwise.
        /// </summary>
        private float[] matrixValue = new float[4];

        public float this[int index]
        {
            get
            {
                return matrixValue[index];
            }
            set
            {
                matrixValue[index] = value;
            }
        }
    }

    public class TransformationsMatrix : IEepXmlContent
    {
        Matrix matrix = new Matrix();
        Matrix translationMatrix;
        Matrix rotationMatrix = new Matrix();

        public Matrix Matrix
        {
            get
            {
                return matrix;
            }
        }

        public Matrix TranslationMatrix
        {
            get
            {
                return translationMatrix;
            }
        }

        public Matrix RotationMatrix
        {
            get
            {
                return rotationMatrix;
            }
        }

        /// <summary>
        /// Consumes 72 bytes: two skipped 32-bit values, then sixteen floats, each rounded to five
        /// decimals. Each group of four fills one column (M1j, M2j, M3j, M4j), so the file holds
        /// the matrix column by column. The fourth value of the first three groups lands in M41,
        /// M42 and M43 and is scaled by 1000, e.g. a stored 0.0125 becomes 12.5. With a null reader
        /// nothing is read and translationMatrix and rotationMatrix keep their initial values.
        /// </summary>
        public TransformationsMatrix(BinaryReader bR)
        {
            if (bR == null)
                return;

            bR.ReadInt32();
            bR.ReadInt32();

            this.matrix.M11 = (float)Math.Round(bR.ReadSingle(), 5);
            this.matrix.M21 = (float)Math.Round(bR.ReadSingle(), 5);
            this.matrix.M31 = (float)Math.Round(bR.ReadSingle(), 5);
            this.matrix.M41 = (float)Math.Round(bR.ReadSingle(), 5) * 1000.0f;
            this.matrix.M12 = (float)Math.Round(bR.ReadSingle(), 5);
            this.matrix.M22 = (float)Math.Round(bR.ReadSingle(), 5);
            this.matrix.M32 = (float)Math.Round(bR.ReadSingle(), 5);
            this.matrix.M42 = (float)Math.Round(bR.ReadSingle(), 5) * 1000.0f;
            this.matrix.M13 = (float)Math.Round(bR.ReadSingle(), 5);
            this.matrix.M23 = (float)Math.Round(bR.ReadSingle(), 5);
            this.matrix.M33 = (float)Math.Round(bR.ReadSingle(), 5);
            this.matrix.M43 = (float)Math.Round(bR.ReadSingle(), 5) * 1000.0f;
            this.matrix.M14 = (float)Math.Round(bR.ReadSingle(), 5);
            this.matrix.M24 = (float)Math.Round(bR.ReadSingle(), 5);
            this.matrix.M34 = (float)Math.Round(bR.ReadSingle(), 5);
            this.matrix.M44 = (float)Math.Round(bR.ReadSingle(), 5);

            // The translation part is the identity with only the scaled M41 to M43 copied in.
            translationMatrix = ToolsForEep.EepFiles.Matrix.Identity;
            translationMatrix.M41 = matrix.M41;
            translationMatrix.M42 = matrix.M42;
            translationMatrix.M43 = matrix.M43;

            // The rotation part is the full matrix with M41 to M43 set to zero; M14, M24, M34 and
            // M44 are kept as read.
            rotationMatrix.M11 = matrix.M11;
            rotationMatrix.M21 = matrix.M21;
            rotationMatrix.M31 = matrix.M31;
            rotationMatrix.M41 = 0.0f;
            rotationMatrix.M12 = matrix.M12;
            rotationMatrix.M22 = matrix.M22;
            rotationMatrix.M32 = matrix.M32;
            rotationMatrix.M42 = 0.0f;
            rotationMatrix.M13 = matrix.M13;
            rotationMatrix.M23 = matrix.M23;
            rotationMatrix.M33 = matrix.M33;
            rotationMatrix.M43 = 0.0f;
            rotationMatrix.M14 = matrix.M14;
            rotationMatrix.M24 = matrix.M24;
            rotationMatrix.M34 = matrix.M34;
            rotationMatrix.M44 = matrix.M44;
        }

        #region IEepXmlContent Members

        public XElement Xml
        {
            get 
            { 
                // Each Row element holds Mi1 to Mi4, so the first Row lists the first value of
                // each group of four read, and the last Row carries the scaled translation values.
                return new XElement("Matrix",
                                new XElement("Row",
                                    new XAttribute("Col1", matrix.M11),
                                    new XAttribute("Col2", matrix.M12),
                                    new XAttribute("Col3", matrix.M13),
                                    new XAttribute("Col4", matrix.M14)),
                                new XElement("Row",
                                    new XAttribute("Col1", matrix.M21),
                                    new XAttribute("Col2", matrix.M22),
                                    new XAttribute("Col3", matrix.M23),
                                    new XAttribute("Col4", matrix.M24)),
                                new XElement("Row",
                                    new XAttribute("Col1", matrix.M31),
                                    new XAttribute("Col2", matrix.M32),
                                    new XAttribute("Col3", matrix.M33),
                                    new XAttribute("Col4", matrix.M34)),
                                new XElement("Row",
                                    new XAttribute("Col1", matrix.M41),
                                    new XAttribute("Col2", matrix.M42),
                                    new XAttribute("Col3", matrix.M43),
                                    new XAttribute("Col4", matrix.M44)));
            }
        }

        #endregion
    }

    public class TransformationsMatrixMitPosition : TransformationsMatrix
    {
        private float stellung1 = 0.0f;
        private float stellung2 = 0.0f;
        private float stellung3 = 0.0f;
        private int matrixArt = 0;

        public float Stellung1
        {
            get { return stellung1; }
        }

        public float Stellung2
        {
            get { return stellung2; }
        }

        public float Stellung3
        {
            get { return stellung3; }
        }

        public int MatrixArt
        {
            get { return matrixArt; }
        }

        /// <summary>
        /// Reads 16 bytes after the base block, 88 in total; these three floats are stored without
        /// rounding or scaling.
        /// </summary>
        public TransformationsMatrixMitPosition(BinaryReader bR)
            : base(bR)
        {
            if (bR == null)
                return;

            this.stellung1 = bR.ReadSingle();
            this.stellung2 = bR.ReadSingle();
            this.stellung3 = bR.ReadSingle();
            this.matrixArt = bR.ReadInt32();
        }

        #region IEepXmlContent Members

        /// <summary>
        /// Hides rather than overrides the base property: access through a TransformationsMatrix or
        /// IEepXmlContent reference gets the base element without these four attributes.
        /// </summary>
        public new XElement Xml
        {
            get 
            {
                XElement ele = base.Xml; 
                ele.Add(new XAttribute("MatrixArt", this.MatrixArt));
                ele.Add(new XAttribute("Stellung1", this.Stellung1));
                ele.Add(new XAttribute("Stellung2", this.Stellung2));
                ele.Add(new XAttribute("Stellung3", this.Stellung3));
                return ele;
            }
        }

        #endregion
    }
}
