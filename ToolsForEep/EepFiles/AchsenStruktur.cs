/*
 * Reads a tree of axes from a binary stream and turns it back into XML. Each Achse reads its fixed
 * fields, then a Bewegung of per-step matrices, then a count of child axes that it reads
 * recursively, then an Achsenkopplungen list of named coupling factors. All the types share one
 * BinaryReader and consume it strictly in sequence, so each constructor must read exactly its own
 * bytes, in the stored order, for the next reader to start at the right place. The Xml properties
 * walk the same tree, nesting child axes and couplings inside each Achse element. The indexers and
 * enumerators expose the inner lists.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace ToolsForEep.EepFiles {
	/// <summary>
	/// A node in the axis tree; its child axes are reached through the indexer, Count and
	/// enumeration.
	/// </summary>
	public class Achse : IEnumerable<Achse>, IEepXmlContent {
		#region Felder
		private float maxStellung;
		private float minStellung;
		private float nullStellung;
		private AchsenArt achsenArt;
		private string achsenName;
		private string reentryAchsenName;
		private string mod2Name;
		private TransformationsMatrixMitPosition einheitsMatrix;
		private TransformationsMatrix positionUndAusrichtungsMatrix;
		private TransformationsMatrix reentryMatrix;
		/// <summary>
		/// Created at declaration, so Count and enumeration give zero items even when the
		/// constructor returns early.
		/// </summary>
		private List<Achse> achsen = new List<Achse>();
		private Achsenkopplungen achsenKopplungen;
		private Bewegung bewegung;
		#endregion
		#region Eigenschaften

		public int Count { get { return achsen.Count; } }
		public Achse this[int index] { get { return achsen[index]; } }
		public TransformationsMatrixMitPosition EinheitsMatrix { get { return einheitsMatrix; } }
		public TransformationsMatrix PositionUndAusrichtungsMatrix { get { return positionUndAusrichtungsMatrix; } }
		public TransformationsMatrix ReentryMatrix { get { return reentryMatrix; } }
		public Achsenkopplungen Achsenkopplungen { get { return achsenKopplungen; } }
		public Bewegung Bewegung { get { return bewegung; } }

		public float MaxStellung { get { return maxStellung; } }
		public float MinStellung { get { return minStellung; } }
		public float NullStellung { get { return nullStellung; } }
		public AchsenArt AchsenArt { get { return achsenArt; } }
		public string AchsenName { get { return achsenName; } }
		public string ReentryAchsenName { get { return reentryAchsenName; } }
		public string Mod2Name { get { return mod2Name; } }
		#endregion
		#region Methoden
		/// <summary>
		/// Consumes one axis record, including every nested child axis, from the reader's current
		/// position; with a null reader it returns at once and leaves each field at its default.
		/// </summary>
		public Achse(BinaryReader bR) {
			if(null == bR) return;
			// A leading Int32 is read only to advance the stream; its value is discarded.
			bR.ReadInt32();
			this.maxStellung = bR.ReadSingle();
			this.minStellung = bR.ReadSingle();
			this.nullStellung = bR.ReadSingle();
			// The raw integer is cast without checking, so a value with no named AchsenArt member
			// still becomes an AchsenArt, and its ToString in Xml prints the number.
			this.achsenArt = (AchsenArt)bR.ReadInt32();
			this.einheitsMatrix = new TransformationsMatrixMitPosition(bR);
			this.positionUndAusrichtungsMatrix = new TransformationsMatrix(bR);
			this.reentryMatrix = new TransformationsMatrix(bR);
			this.bewegung = new Bewegung(bR);
			this.achsenName = EepGsb.ReadString(bR);
			// Child count, followed by that many complete Achse records read depth-first; a count
			// of 2 reads child one with all of its descendants before child two, and a count of
			// zero or less reads none.
			int tmpAnzahl = bR.ReadInt32();
			for(int i = 0; i < tmpAnzahl; i++) {
				this.achsen.Add(new Achse(bR));
			}
			// These fields sit after the children in the stream, so they can only be read once the
			// whole subtree has been consumed.
			this.reentryAchsenName = EepGsb.ReadString(bR);
			this.achsenKopplungen = new Achsenkopplungen(bR);
			this.mod2Name = EepGsb.ReadString(bR);
		}

		#region IEepXmlContent Member
		/// <summary>
		/// Builds a fresh element on each access and recurses through the child axes; the
		/// attributes come in min, zero, max order rather than in stream order.
		/// </summary>
		public XElement Xml {
			get {
				XElement tmpElement = new XElement("Achse",
							new XAttribute("Name", achsenName),
							new XAttribute("AchsenArt", achsenArt.ToString()),
							new XAttribute("MinStellung", minStellung),
							new XAttribute("NullStellung", nullStellung),
							new XAttribute("MaxStellung", maxStellung),
							new XAttribute("ReentryAchsenName", reentryAchsenName),
							new XAttribute("Mod2Name", mod2Name));
				// einheitsMatrix is written as PositionsMatrix2 and positionUndAusrichtungsMatrix
				// as PositionsMatrix.
				tmpElement.Add(new XElement("PositionsMatrix2", einheitsMatrix.Xml));
				tmpElement.Add(new XElement("PositionsMatrix", positionUndAusrichtungsMatrix.Xml));
				tmpElement.Add(new XElement("ReentryMatrix", reentryMatrix.Xml));
				tmpElement.Add(new XElement("Bewegung", bewegung.Xml));
				foreach(Achse achse in achsen) {
					tmpElement.Add(achse.Xml);
				}
				// The couplings element comes after all child Achse elements.
				tmpElement.Add(achsenKopplungen.Xml);
				return tmpElement;
			}
		}
		#endregion

		#region IEnumerable<Achse> Member

		public IEnumerator<Achse> GetEnumerator() {
			return achsen.GetEnumerator();
		}

		#endregion

		#region IEnumerable Member

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}

		#endregion
		#endregion
	}

	/// <summary>
	/// One coupling entry: an axis name and a float factor, read in that order.
	/// </summary>
	public class Achsenkopplung : IEepXmlContent {
		#region Felder
		private string achsenName;
		private float kopplungsfaktor;
		#endregion
		#region Eigenschaften

		public string AchsenName { get { return achsenName; } }
		public float Kopplungsfaktor { get { return kopplungsfaktor; } }
		#endregion
		#region Methoden
		public Achsenkopplung(BinaryReader bR) {
			if(null == bR) return;
			this.achsenName = EepGsb.ReadString(bR);
			this.kopplungsfaktor = bR.ReadSingle();
		}
		#region IEepXmlContent-Member
		public XElement Xml {
			get {
				return new XElement("Kopplung",
									new XAttribute("AchsenName", AchsenName),
									new XAttribute("Faktor", Kopplungsfaktor));
			}
		}
		#endregion
		#endregion
	}
	/// <summary>
	/// A count-prefixed list of couplings; a count of zero or less leaves it empty.
	/// </summary>
	public class Achsenkopplungen : IEnumerable<Achsenkopplung>, IEepXmlContent {
		#region Felder
		private List<Achsenkopplung> kopplungen = new List<Achsenkopplung>();
		#endregion
		#region Eigenschaften
		public int Count { get { return this.kopplungen.Count; } }
		public Achsenkopplung this[int index] { get { return kopplungen[index]; } }
		#endregion
		#region Methoden
		public Achsenkopplungen(BinaryReader bR) {
			if(null == bR) return;
			int tmpAnzahl = bR.ReadInt32();
			for(int i = 0; i < tmpAnzahl; i++) {
				kopplungen.Add(new Achsenkopplung(bR));
			}
		}

		#region IEepXmlContent-Member
		/// <summary>
		/// Produces an AchsenKopplung element with one Kopplung child per entry in stream order,
		/// and no children when the list is empty.
		/// </summary>
		public XElement Xml {
			get {
				XElement tmpElement = new XElement("AchsenKopplung");
				for(int i = 0; i < kopplungen.Count; i++) {
					tmpElement.Add(kopplungen[i].Xml);
				}
				return tmpElement;
			}
		}
		#endregion

		#region IEnumerable<Achsenkopplung> Member

		public IEnumerator<Achsenkopplung> GetEnumerator() {
			return kopplungen.GetEnumerator();
		}

		#endregion

		#region IEnumerable Member

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}

		#endregion
		#endregion
	}
	/// <summary>
	/// The movement of an axis as a sequence of matrices with position, one per step.
	/// </summary>
	public class Bewegung : IEnumerable<TransformationsMatrixMitPosition>, IEepXmlContent {
		#region Felder
		private List<TransformationsMatrixMitPosition> bewegung = new List<TransformationsMatrixMitPosition>();
		#endregion
		#region Eigenschaften
		public int Count { get { return this.bewegung.Count; } }
		public TransformationsMatrixMitPosition this[int index] { get { return this.bewegung[index]; } }
		#endregion
		#region Methoden
		public Bewegung(BinaryReader bR) {
			if(null == bR) return;
			// The step count comes first and the next Int32 is skipped, then exactly maxSchritt
			// matrices are read; a count of 3 reads three matrices after the eight header bytes.
			int maxSchritt = bR.ReadInt32();
			bR.ReadInt32();
			for(int i = 0; i < maxSchritt; i++) {
				this.bewegung.Add(new TransformationsMatrixMitPosition(bR));
			}
		}
		#region IEepXmlContent-Member
		public XElement Xml {
			get {
				// All steps go under a single Schritt element, one child per matrix.
				XElement tmpElement = new XElement("Schritt");
				foreach(TransformationsMatrixMitPosition matrix in bewegung) {
					tmpElement.Add(matrix.Xml);
				}
				return tmpElement;
			}
		}

		#region IEnumerable<TransformationsMatrixMitPosition> Member

		public IEnumerator<TransformationsMatrixMitPosition> GetEnumerator() {
			return this.bewegung.GetEnumerator();
		}

		#endregion

		#region IEnumerable Member

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			// Returns the list's enumerator directly, giving the same sequence as the generic
			// method.
			return bewegung.GetEnumerator();
		}

		#endregion
		#endregion
		#endregion
	}
}
