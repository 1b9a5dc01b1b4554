/*
 * Pairs a display name with a color, with no behavior of its own.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing;

namespace Ethos {
	public class Category {
		public String Name;
		public Color Col;
	}
}
