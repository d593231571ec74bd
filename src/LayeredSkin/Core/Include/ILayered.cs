/*
 * Describes an object that exposes a Canvas bitmap, raises LayeredPaintEvent with PaintEventArgs,
 * carries ImageAttributes and can dispose its canvas.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LayeredSkin
{
	public interface ILayered
	{
		Bitmap Canvas { get; set; }
		event EventHandler<PaintEventArgs> LayeredPaintEvent;
		ImageAttributes ImageAttribute { get; set; }
		void DisposeCanvas();
	}
}
