/*
 * A list of Image objects that adds no members to List<Image>.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CoolPrintPreview {
	class PageImageList : List<Image> {

	}
}
