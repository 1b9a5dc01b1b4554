/*
 * Writes the catalog as indented XML: a catalog root holding name, header, footer, optional
 * category list, then an albums element. Each album and track element carries its ID in a
 * namespaced id attribute, followed by one child element per meta attribute selected in the
 * settings masks. Tracks nest inside their album, under a tracks element. Start and end calls must
 * stay paired in nesting order, and the same mask bits are tested in exportAlbum, exportTrack and
 * Export. Errors are logged and make Export return false.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

using Commons;
using static Ethos.Ethos;


namespace Ethos
{
namespace Exporters
{
public class XMLExporter : Exporter
{
	private string mainFileName;


	//  *****
	//  Construction
	
	public XMLExporter(string iFileName)
	{
		mainFileName = iFileName;
	}
	
	
	public override string MainFile()
	{
		return Utils.SanitizeFileName(TheCatalog.Name) + " " + DateTime.Today.ToString("MM dd yyyy") + ".xml";
	}
	
	
	private void exportTrack(Track track, XmlTextWriter x)
	{
		x.WriteStartElement("track");
		
		x.WriteStartAttribute("id", "urn:ethos-catalog");
		x.WriteString(track.ID.ToString());
		x.WriteEndAttribute();
		
		// Each bit of this long selects one meta attribute; the ID is already written as an
		// attribute above.
		long exportedTracksAttrs = Settings.GetLong("export|meta|tracksAttributes");
		// The ID_ID bit is always cleared from the chosen track attributes, so that meta never
		// becomes an element.
		if ((exportedTracksAttrs & MetaDataManager.ID_ID) > 0)
			exportedTracksAttrs ^= MetaDataManager.ID_ID;
		
		// For every attribute yielded by Meta whose bit is in the mask, an element named by its
		// label holds its content as text; two bits set give two child elements, in Meta's order.
		foreach (long attr in Meta)
			if ((attr & exportedTracksAttrs) > 0)
			{
				String s = Meta.GetContentFromMeta(attr, track).ToString();
				x.WriteStartElement(Meta.GetLabel(attr));
				x.WriteString(s);
				x.WriteEndElement();
			}

		x.WriteEndElement();
	}
	
	
	private void exportAlbum(Album album, XmlTextWriter x, ref System.Collections.ArrayList askedTracks, bool considerTracks)
	{
		x.WriteStartElement("album");
		
		x.WriteStartAttribute("id", "urn:ethos-catalog");
		x.WriteString(album.ID.ToString());
		x.WriteEndAttribute();
		
		long exportedAlbumsAttrs = Settings.GetLong("export|meta|albumsAttributes");
		// The same ID_ID bit is always cleared from the album attribute mask as well.
		if ((exportedAlbumsAttrs & MetaDataManager.ID_ID) > 0)
			exportedAlbumsAttrs ^= MetaDataManager.ID_ID;
		
		foreach (long attr in Meta)
			if ((attr & exportedAlbumsAttrs) > 0)
			{
				String s = Meta.GetContentFromMeta(attr, album).ToString();
				x.WriteStartElement(Meta.GetLabel(attr));
				x.WriteString(s);
				x.WriteEndElement();
			}
		
		// The tracks wrapper is written even when no track of the album passes the filter.
		x.WriteStartElement("tracks");

		foreach (Track t in album)
		{
			// When considerTracks is set, only tracks contained in askedTracks are exported.
			if (!considerTracks || (considerTracks && askedTracks.Contains(t)))
				exportTrack(t, x);
		}
		x.WriteEndElement();
		
		// Closes the album element opened at the top of this method.
		x.WriteEndElement();
	}
	
	
	public override bool Export(ref ProgressBar iProgressBar, ref ArrayList askedAlbums, ref ArrayList askedTracks, bool considerTracks)
	{
		bool exitStatus = true;
		FileStream f = null;
		StreamWriter w = null;
		XmlTextWriter x = null;

		try
		{
			f = new FileStream(mainFileName, FileMode.Create);
			w = new StreamWriter(f);
			// Everything goes through the XmlTextWriter; the StreamWriter and FileStream beneath
			// it are not written to directly.
			x = new XmlTextWriter(w);

			iProgressBar.Maximum = askedAlbums.Count;
			iProgressBar.Value = 0;
			iProgressBar.Visible = true;
			x.Formatting = Formatting.Indented;
			x.Indentation = 4;
			
			// Declares the document standalone.
			x.WriteStartDocument(true);
			x.WriteStartElement("catalog");
			
			x.WriteStartElement("name");
			x.WriteString(TheCatalog.Name);
			x.WriteEndElement();
			
			x.WriteStartElement("header");
			// All header lines become one text node, each line ended by a newline; the footer is
			// written the same way.
			foreach (String line in TheCatalog.Header)
				x.WriteString(line + "\n");
			x.WriteEndElement();
			
			x.WriteStartElement("footer");
			foreach (String line in TheCatalog.Footer)
				x.WriteString(line + "\n");
			x.WriteEndElement();
			
			// The album mask's ID_CAT bit decides whether the category label and category
			// list are written.
			if ((Settings.GetLong("export|meta|albumsAttributes") & MetaDataManager.ID_CAT) > 0)
			{
				x.WriteStartElement("categoryLabel");
				x.WriteString(TheCatalog.CatLabel);
				x.WriteEndElement();
				
				x.WriteStartElement("categories");

				foreach (Category cat in TheCatalog.Categories)
				{
					x.WriteStartElement("category");
					
					x.WriteStartAttribute("name", "urn:ethos-catalog");
					x.WriteString(cat.Name);
					x.WriteEndAttribute();

					x.WriteStartAttribute("color", "urn:ethos-catalog");
					// Colour is written as decimal "R,G,B", e.g. "255,0,128".
					x.WriteString(cat.Col.R + "," + cat.Col.G + "," + cat.Col.B);
					x.WriteEndAttribute();

					x.WriteEndElement();
				}

				x.WriteEndElement();
			}
			
			x.WriteStartElement("albums");
			
			foreach (Album album in askedAlbums)
			{
				exportAlbum(album, x, ref askedTracks, considerTracks);
				// Here the bar steps after each album, unlike the text exporter, which steps
				// before.
				iProgressBar.PerformStep();
			}
			
			x.WriteEndElement();

			x.WriteEndElement();
			
			x.WriteEndDocument();
		}
		catch (Exception e)
		{
			System.Console.WriteLine(e.StackTrace);
			Log.Error("An error has occured during export : " + e.Message);
			exitStatus = false;
		}

		iProgressBar.Visible = false;
		
		// Closing the XmlTextWriter also closes the writer and stream it wraps; the bar was hidden
		// above whether or not an exception occurred.
		if (x != null)
			x.Close();
			
		return exitStatus;
	}
}
}
}
