/*
 * Holds the style settings for a catalog export, stores them in binary form, and turns them into a
 * CSS stylesheet. CSSData is the plain record, and LoadFromStream and SaveToStream read and write
 * its fields in one fixed order. CSSManager owns one CSSData and exposes each field through a
 * property. It swaps that record in and out of Ethos.Settings under a key built from the export
 * type. RetrieveConfig must run before the properties or WriteToStream are used, because the
 * constructor leaves the record unset. WriteToStream then combines the record with the catalog's
 * category list to emit the body, section, category, track list, cover and optional tree rules.
 */
using System;
using System.IO;
using System.Globalization;
using Commons;
using System.Drawing;
using static Ethos.Ethos;

namespace Ethos
{
  /// <summary>
  /// Flat record of colours, fonts, background pictures and border settings. Every field is public
  /// and serialized by position, so adding or moving a field means changing LoadFromStream and
  /// SaveToStream in step.
  /// </summary>
  public class CSSData
  {
    /// <summary>
    /// Catalog specific CSS attributes
    /// </summary>
	  public Color bodyColor;
	  public Color indexBGColor;
	  public Color headerBGColor;
    /// <summary>
    /// When false, WriteToStream also moves the main background picture and body colour from BODY
    /// onto .MAINBODY, not just the header background.
    /// </summary>
    public bool headerTransparent;
	  public Color footerBGColor;
    public bool footerTransparent;
	  public Color tracksBGColor;
    public bool tracksTransparent;
    public Color tracksAlternateBGColor;
    public bool tracksAlternateTransparent;
	  public Color albumsBGColor;
    public bool albumTransparent;
	  public Font mainFont; 
	  public Color mainColor;
	  public Font indexFont; 
	  public Color indexColor;
	  public Font headerFont; 
	  public Color headerColor;
	  public Font footerFont;
	  public Color footerColor;
	  public Font tracksFont;
	  public Color tracksColor;
	  public Font albumsFont;
	  public Color albumsColor;
	  /// <summary>
	  /// Only the file name part ends up in the stylesheet, under img/. An empty string means there
	  /// is no main picture.
	  /// </summary>
	  public string mainBGPic;
	  /// <summary>
	  /// Selects a layout in writeBgPic: values 1 to 4 pick a fixed centred or a vertically
	  /// repeated layout, and any other value tiles the picture.
	  /// </summary>
	  public int mainBGPicLayout;
	  public string headerBGPic;
	  public int headerBGPicLayout;
    /// <summary>
    /// Index into CSSManager.borderCodes, so it must lie between 0 and MAX_BORDERSTYLES - 1. A
    /// value outside that range makes WriteToStream throw and return false.
    /// </summary>
    public int picBorderStyle;
    public int picBorderWidth;
    public Color picBorderColor;
    /// <summary>
    /// 1 puts the category colour in the background of each CAT rule, any other value uses it as
    /// the text colour.
    /// </summary>
    public int catColorMode;
		
      /// <summary>
      /// Reads fields in exactly the order SaveToStream writes them, and a mismatch shifts every
      /// later value. Passing withBorder as false suits data that ends after catColorMode, and it
      /// leaves the three border fields holding whatever they held before.
      /// </summary>
      public void LoadFromStream(BinaryReader r, bool withBorder)
      {
        bodyColor = Utils.LoadColorFromStream(r);
				indexBGColor = Utils.LoadColorFromStream(r);
				headerBGColor = Utils.LoadColorFromStream(r);
        headerTransparent = r.ReadBoolean();
				footerBGColor = Utils.LoadColorFromStream(r);
        footerTransparent = r.ReadBoolean();
				tracksBGColor = Utils.LoadColorFromStream(r);
        tracksTransparent = r.ReadBoolean();
        tracksAlternateBGColor = Utils.LoadColorFromStream(r);
        tracksAlternateTransparent = r.ReadBoolean();
				albumsBGColor = Utils.LoadColorFromStream(r);
        albumTransparent = r.ReadBoolean();
				mainFont = Utils.LoadFontFromStream(r); 
				mainColor = Utils.LoadColorFromStream(r);
				indexFont = Utils.LoadFontFromStream(r); 
				indexColor = Utils.LoadColorFromStream(r);
				headerFont = Utils.LoadFontFromStream(r);
				headerColor = Utils.LoadColorFromStream(r);
        footerFont = Utils.LoadFontFromStream(r);
				footerColor = Utils.LoadColorFromStream(r);
				tracksFont = Utils.LoadFontFromStream(r);
				tracksColor = Utils.LoadColorFromStream(r);
				albumsFont = Utils.LoadFontFromStream(r);
				albumsColor = Utils.LoadColorFromStream(r);
				mainBGPic = r.ReadString();
        mainBGPicLayout = r.ReadInt32();
				headerBGPic = r.ReadString();
        headerBGPicLayout = r.ReadInt32();
        catColorMode = r.ReadInt32();
        // Data saved before the picture border was stored ends here.
        if (!withBorder) return;
        picBorderStyle = r.ReadInt32();
        picBorderWidth = r.ReadInt32();
        picBorderColor = Utils.LoadColorFromStream(r);
      }

      /// <summary>
      /// Always writes the border fields last, so anything produced here has to be read back with
      /// withBorder set to true.
      /// </summary>
      public void SaveToStream(BinaryWriter w)
      {
        Utils.SaveColorToStream(bodyColor,w);
				Utils.SaveColorToStream(indexBGColor,w);
				Utils.SaveColorToStream(headerBGColor,w);
        w.Write(headerTransparent);
				Utils.SaveColorToStream(footerBGColor,w);
        w.Write(footerTransparent);
				Utils.SaveColorToStream(tracksBGColor,w);
        w.Write(tracksTransparent);
        Utils.SaveColorToStream(tracksAlternateBGColor,w);
        w.Write(tracksAlternateTransparent);
				Utils.SaveColorToStream(albumsBGColor,w);
        w.Write(albumTransparent);
				Utils.SaveFontToStream(mainFont,w); 
				Utils.SaveColorToStream(mainColor,w);
				Utils.SaveFontToStream(indexFont,w); 
				Utils.SaveColorToStream(indexColor,w);
				Utils.SaveFontToStream(headerFont,w);
				Utils.SaveColorToStream(headerColor,w);
				Utils.SaveFontToStream(footerFont,w);
				Utils.SaveColorToStream(footerColor,w);
				Utils.SaveFontToStream(tracksFont,w);
				Utils.SaveColorToStream(tracksColor,w);
				Utils.SaveFontToStream(albumsFont,w);
				Utils.SaveColorToStream(albumsColor,w);
        w.Write(mainBGPic);
        w.Write(mainBGPicLayout);
        w.Write(headerBGPic);
				w.Write(headerBGPicLayout);
        w.Write(catColorMode);
        w.Write(picBorderStyle);
        w.Write(picBorderWidth);
        Utils.SaveColorToStream(picBorderColor,w);
      }

  };

  /// <summary>
  /// Keeps the style record for one export type and renders it. The properties read and write the
  /// current record directly, so the next WriteToStream sees a change at once. The change is stored
  /// in settings only after SaveCurrentConfig, and a later RetrieveConfig replaces the record and
  /// drops unsaved changes.
  /// </summary>
  public class CSSManager
  {
    /// <summary>
    /// Catalog specific CSS attributes
    /// </summary>
    private CSSData data;

    public Color BGColor 
    {
      get { return data.bodyColor; }
      set { data.bodyColor = value;}
    }

    public Color IndexBGColor
    {
      get { return data.indexBGColor; }
      set { data.indexBGColor = value;}
    }

    public Color HeaderBGColor
    {
      get { return data.headerBGColor; }
      set { data.headerBGColor = value;}
    }

    public bool HeaderTransparent
    {
      get { return data.headerTransparent; }
      set { data.headerTransparent = value;}
    }

    public Color FooterBGColor
    {
      get { return data.footerBGColor; }
      set { data.footerBGColor = value;}
    }

    public bool FooterTransparent
    {
      get { return data.footerTransparent; }
      set { data.footerTransparent = value;}
    }

    public Color TracklistBGColor 
    {
      get { return data.tracksBGColor; }
      set { data.tracksBGColor = value;}
    }

    public bool TrackListTransparent 
    {
      get { return data.tracksTransparent;}
      set { data.tracksTransparent = value;}
    }

    public Color TracklistAlternateBGColor
    {
      get { return data.tracksAlternateBGColor; }
      set { data.tracksAlternateBGColor = value;}
    }

    public bool TrackListAlternateTransparent
    {
      get { return data.tracksAlternateTransparent;}
      set { data.tracksAlternateTransparent = value;}
    }

    public Color AlbumDetailBGColor 
    {
      get { return data.albumsBGColor; }
      set { data.albumsBGColor = value;}
    }

    public bool AlbumDetailTransparent 
    {
      get { return data.albumTransparent; }
      set { data.albumTransparent = value;}
    }

    public Font MainFont
    {
      get { return data.mainFont; }
      set { data.mainFont = value;}
    }

    public Color MainColor
    {
      get { return data.mainColor; }
      set { data.mainColor = value;}
    }

    public Font IndexFont
    {
      get { return data.indexFont; }
      set { data.indexFont = value;}
    }

    public Color IndexColor
    {
      get { return data.indexColor; }
      set { data.indexColor = value;}
    }

    public Font HeaderFont
    {
      get { return data.headerFont; }
      set { data.headerFont = value;}
    }

    public Color HeaderColor
    {
      get { return data.headerColor; }
      set { data.headerColor = value;}
    }

    public string MainBGPic
    {
      get { return data.mainBGPic; }
      set { data.mainBGPic = value;}
    }

    public int MainBGPicLayout
    {
      get { return data.mainBGPicLayout; }
      set { data.mainBGPicLayout = value;}
    }

    public string HeaderBGPic
    {
      get { return data.headerBGPic; }
      set
      { 
        data.headerBGPic = value;
      }
    }

    public int HeaderBGPicLayout
    {
      get { return data.headerBGPicLayout; }
      set { data.headerBGPicLayout = value;}
    }

    public Font FooterFont 
    {
      get { return data.footerFont; }
      set { data.footerFont = value;}
    }

    public Color FooterColor 
    {
      get { return data.footerColor; }
      set { data.footerColor = value;}
    }

    public Font TracklistFont
    {
      get { return data.tracksFont; }
      set { data.tracksFont = value;}
    }

    public Color TracklistColor
    {
      get { return data.tracksColor; }
      set { data.tracksColor = value;}
    }

    public Font AlbumDetailFont
    {
      get { return data.albumsFont; }
      set { data.albumsFont = value;}
    }

    public Color AlbumDetailColor 
    {
      get { return data.albumsColor; }
      set { data.albumsColor = value;}
    }

    public int PicBorderStyle 
    {
      get { return data.picBorderStyle; }
      set { data.picBorderStyle = value;}
    }

    public int PicBorderWidth 
    {
      get { return data.picBorderWidth; }
      set { data.picBorderWidth = value;}
    }

    public Color PicBorderColor 
    {
      get { return data.picBorderColor; }
      set { data.picBorderColor = value;}
    }

    public int CategoriesColorMode
    {
      get { return data.catColorMode; }
      set { data.catColorMode = value;}
    }

  	/// <summary>
  	/// When true, WriteToStream appends the .dtree rules for the folder tree, styled with the main
  	/// font and colour.
  	/// </summary>
  	public bool UseTree;

    /// <summary>
    /// Leaves the style record unset. Call RetrieveConfig before touching any property, otherwise
    /// the property reads through a null record and throws.
    /// </summary>
    public CSSManager()
    {
    }

    /// <summary>
    /// Builds a CSS declaration list with no braces, each entry ending in "; ", so callers can
    /// append more declarations right after it. The size uses the invariant culture, so a 10.5 pt
    /// font gives "font-size:10.5pt; " under any system locale rather than "10,5pt".
    /// </summary>
    private string GetCSSCodeFromFontNColor(Font fnt, Color col)
    {
      string ret = "font-family:"+fnt.FontFamily.Name+ "; ";
      ret += "font-size:"+fnt.SizeInPoints.ToString(CultureInfo.InvariantCulture) + "pt; ";
      if (fnt.Italic) ret += "font-style:italic; ";
      if (fnt.Bold) ret += "font-weight:bold; ";
      if (fnt.Strikeout) ret += "text-decoration:line-through; ";
      if (fnt.Underline) ret += "text-decoration:underline; ";
      ret += "color: " + Commons.Utils.GetColorCodeFromColor(col) +"; ";

      return ret;
    }

    /// <summary>
    /// Stores the current record in Ethos.Settings under "export|&lt;type&gt;|css". PHP gives
    /// "export|php|css" and multi-page HTML gives "export|htmlMulti|css". Text, single-page HTML
    /// and any unknown mode all use "export|htmlMono|css" and therefore share one style.
    /// </summary>
    public void SaveCurrentConfig(int mode)
    {
      string setting = "export|";
      switch(mode)
      {
          case ExportManager.TYPE_HTMLMONO:
              setting += "htmlMono";
              break;
          case ExportManager.TYPE_TEXT:
              setting += "htmlMono";
              break;
          case ExportManager.TYPE_HTMLMULTI:
              setting += "htmlMulti";
              break;
          case ExportManager.TYPE_PHP:
              setting += "php";
              break;
          default:
              setting += "htmlMono";
              break;

      }
      setting += "|css";
      Ethos.Settings.SetParameter(setting,data);
    }

    /// <summary>
    /// Uses the same key mapping as SaveCurrentConfig, so each mode reads back what that method
    /// stored for it. The object found there replaces the current record.
    /// </summary>
    public void RetrieveConfig(int mode)
    {
 		  string setting = "export|";
      switch(mode)
      {
          case ExportManager.TYPE_HTMLMONO:
              setting += "htmlMono";
              break;
          case ExportManager.TYPE_TEXT:
              setting += "htmlMono";
              break;
          case ExportManager.TYPE_HTMLMULTI:
              setting += "htmlMulti";
              break;
          case ExportManager.TYPE_PHP:
              setting += "php";
              break;
          default:
              setting += "htmlMono";
              break;

      }
      setting += "|css";
      data = (CSSData)Ethos.Settings.GetObject(setting);
    }

    /// <summary>
    /// Appends a url() followed by repeat, attachment and position values to a background
    /// declaration the caller has already opened. The directory is dropped: a path pics/bg.jpg with
    /// layout 1 writes url("img/bg.jpg") no-repeat fixed center center. Layout 0, or any value
    /// above 4, falls to the tiled default.
    /// </summary>
    private void writeBgPic(StreamWriter w, string picPath, int picLayout)
    {
        w.Write(" url(\"img/"+Path.GetFileName(picPath)+"\")");
        switch (picLayout)
        {
            default:
                w.Write(" repeat scroll 0% 0%");
                break;
            case 1:
                w.Write(" no-repeat fixed center center");
                break;
            case 2:
                w.Write(" repeat-y scroll left top");
                break;
            case 3:
                w.Write(" repeat-y scroll center top");
                break;
            case 4:
                w.Write(" repeat-y scroll right top");
                break;
        }

    }
    /// <summary>
    /// Indexed by the BORDER_ constants below, which give each name's position. MAX_BORDERSTYLES is
    /// the array length.
    /// </summary>
    public static string[] borderCodes = {"solid", "double", "dotted", "dashed", "ridge", "inset", "outset", "groove"};	
    public const int BORDER_SOLID = 0;
    public const int BORDER_DOUBLE = 1;
    public const int BORDER_DOTTED = 2;
    public const int BORDER_DASHED = 3;
    public const int BORDER_RIDGE = 4;
    public const int BORDER_INSET = 5;
    public const int BORDER_OUTSET = 6;
    public const int BORDER_GROOVE = 7;
    public const int MAX_BORDERSTYLES = 8;
    /// <summary>
    /// Writes the whole stylesheet and returns true. On any exception it prints the message to the
    /// console and returns false, and rules written before the failure stay in the writer. It needs
    /// a loaded record and reads TheCatalog.Categories.
    /// </summary>
    public bool WriteToStream(StreamWriter w)
    {
      try
      {
    		
        // An empty path means there is no main picture. Only in that case do the index rules below
        // get their own background colour, so otherwise the picture shows behind them.
        bool existsBGPic = data.mainBGPic!="";
        // True whenever the header is not transparent. In that case the
        // body picture moves from BODY to .MAINBODY.
        bool headerOpaque = !data.headerTransparent;
        
        w.Write("BODY { COLOR:" + Utils.GetColorCodeFromColor(data.mainColor)+"; MARGIN:0;");
        w.Write(         " BACKGROUND:" + Utils.GetColorCodeFromColor(data.bodyColor));
        // With a transparent header the picture sits on BODY, so it covers the whole page
        // including the header.
        if (existsBGPic && !headerOpaque)
        {
          writeBgPic(w,data.mainBGPic,data.mainBGPicLayout);
        }
        w.WriteLine("; }");
        w.WriteLine("TH { padding-left:8px; text-align:left; } ");
        w.WriteLine("TD { padding-left:8px; text-align:left; }");
        w.WriteLine("A { text-decoration:none; color:"+Utils.GetColorCodeFromColor(data.mainColor)+";}");
        w.Write(".MAINBODY { COLOR:" + Utils.GetColorCodeFromColor(data.mainColor)+"; MARGIN:0;");
        // With an opaque header the body colour and picture go on .MAINBODY instead, so they apply
        // to elements of that class rather than to the whole page.
        if(headerOpaque)
        {
          w.Write(         " BACKGROUND:" + Utils.GetColorCodeFromColor(data.bodyColor));
          if (existsBGPic)
          {
            writeBgPic(w,data.mainBGPic,data.mainBGPicLayout);
          }
          w.Write(";");
        }
        w.WriteLine("}");
        w.Write(".HEADER { "+ GetCSSCodeFromFontNColor(data.headerFont,data.headerColor));

        // Writes the background shorthand only when there is something to show: the colour when
        // the header is opaque, the picture when one is set, or both. For example, an opaque
        // header with a picture gives "background:<colour> url(...) ...;". A transparent header
        // with no picture writes no background at all.
        if(data.headerBGPic!="" || !data.headerTransparent)
        {
          w.Write("background:");
          if(!data.headerTransparent)
            w.Write(Utils.GetColorCodeFromColor(data.headerBGColor));
          if("" != data.headerBGPic)
          { 
            writeBgPic(w,data.headerBGPic,data.headerBGPicLayout);
          }
          w.Write(";");
        }
        w.WriteLine(" width:100%; padding:8px; } ");
        w.Write(".FOOTER { "+GetCSSCodeFromFontNColor(data.footerFont,data.footerColor));
        if(!data.footerTransparent)
          w.Write("background-color:"+Utils.GetColorCodeFromColor(data.footerBGColor)+";");
        w.WriteLine(" width:100%; padding:8px; } ");
        w.Write(".INDEX { "+GetCSSCodeFromFontNColor(data.indexFont,data.indexColor));
        if(!existsBGPic)
          w.Write("background-color:"+Utils.GetColorCodeFromColor(data.indexBGColor)+";");
        w.WriteLine(" font-variant:small-caps; } ");
        w.Write(".INDEXLINK { "+GetCSSCodeFromFontNColor(data.indexFont,data.indexColor));
        if(!existsBGPic)
          w.Write("background-color:"+Utils.GetColorCodeFromColor(data.indexBGColor)+";");
        w.WriteLine(" font-variant:small-caps; text-decoration: none; } ");
        // Disabled index entries use the index font but a fixed light grey text colour that no
        // setting changes.
        w.Write(".INDEXDISABLED { "+GetCSSCodeFromFontNColor(data.indexFont,Color.LightGray));
        if(!existsBGPic)
          w.Write("background-color:"+ Utils.GetColorCodeFromColor(data.indexBGColor)+";");
        w.WriteLine("font-variant:small-caps; text-decoration: none; } ");
        w.Write(".ALBUMDATA { "+GetCSSCodeFromFontNColor(data.albumsFont,data.albumsColor));
        if(!data.albumTransparent)
          w.Write("background-color:"+Utils.GetColorCodeFromColor(data.albumsBGColor)+";");
        w.WriteLine(" padding:8px; } ");
        w.WriteLine(".ALBUMLABEL { font-weight:bold; } ");
        w.WriteLine(".BACK2MAIN { "+GetCSSCodeFromFontNColor(data.mainFont,data.mainColor)+" } ");
        w.WriteLine(".DECOR { border:0px; }");
        w.WriteLine(".NOCAT { "+GetCSSCodeFromFontNColor(data.mainFont,data.mainColor)+" } ");
        // Writes one rule per category, named by its position in TheCatalog.Categories (.CAT0,
        // .CAT1, ...). Reordering that list changes which colour a given class name gets.
        for(int i=0;i<TheCatalog.Categories.Count;i++)
        {
          if(1 == data.catColorMode )
          {
            w.Write(".CAT"+i+" { "+GetCSSCodeFromFontNColor(data.mainFont,data.mainColor));
            w.Write("background-color:"+Utils.GetColorCodeFromColor(((Category)(TheCatalog.Categories[i])).Col)+"; ");
          }
          else
          {
            w.Write(".CAT"+i+" { "+GetCSSCodeFromFontNColor(data.mainFont,((Category)(TheCatalog.Categories[i])).Col));
          }
          w.WriteLine(" } ");
        }
        w.WriteLine(".TRACKLISTCONTAINER { margin-left:2em; } ");
        w.WriteLine(".TRACKLISTCONTAINER TH { "+GetCSSCodeFromFontNColor(data.tracksFont,data.tracksColor)+" font-weight:bold; } ");
        w.WriteLine(".TRACKLISTCONTAINER TABLE { display:inline; vertical-align:top; } ");
        // TRACKLIST0 uses the normal track background and TRACKLIST1 the alternate one. Each has
        // its own transparency flag that drops its colour independently.
        w.Write(".TRACKLIST0 { "+GetCSSCodeFromFontNColor(data.tracksFont,data.tracksColor));
        if(!data.tracksTransparent)
          w.Write("background-color:"+Utils.GetColorCodeFromColor(data.tracksBGColor)+";");
        w.WriteLine(" padding:2px; } ");
        w.Write(".TRACKLIST1 { "+GetCSSCodeFromFontNColor(data.tracksFont,data.tracksColor));
        if(!data.tracksAlternateTransparent)
          w.Write("background-color:"+Utils.GetColorCodeFromColor(data.tracksAlternateBGColor)+";");
        w.WriteLine(" padding:2px; } ");
        // Builds the border declaration from width, style name and colour. For example, width 2
        // with BORDER_DOUBLE gives "border: 2px double " followed by the colour code. A style
        // outside 0 to 7 throws here, and the method returns false.
        w.WriteLine(".COVER { margin-right:12px; "+"border: " + data.picBorderWidth.ToString() + "px " + borderCodes[data.picBorderStyle]+ " "+Utils.GetColorCodeFromColor(data.picBorderColor)+ "; } ");

				if (UseTree)
				{
			        // AND FOLDERTREE
			        w.WriteLine(".dtree {");
    			    w.WriteLine("font-family: " + data.mainFont.FontFamily.Name + ";");
        			w.WriteLine("font-size: " + data.mainFont.SizeInPoints.ToString(CultureInfo.InvariantCulture) + "pt;");
        			w.WriteLine("color: " + Utils.GetColorCodeFromColor(data.mainColor) + ";");
        			w.WriteLine("white-space: nowrap;");
        			w.WriteLine("}");
        			w.WriteLine(".dtree img {");
        			w.WriteLine("vertical-align: middle;");
        			w.WriteLine("}");
        			w.WriteLine(".dtree a {");
        			w.WriteLine("color: " + Utils.GetColorCodeFromColor(data.mainColor) + ";");
        			w.WriteLine("text-decoration: none;");
        			w.WriteLine("}");
        			w.WriteLine(".dtree a.node, .dtree a.nodeSel {");
        			w.WriteLine("white-space: nowrap;");
        			w.WriteLine("padding: 1px 2px 1px 2px;");
        			w.WriteLine("}");
        			w.WriteLine(".dtree .clip {");
        			w.WriteLine("overflow: hidden;");
        			w.WriteLine("}");
        		}
            // END FOLDERTREE
      }
      catch(Exception e)
      {
        Console.WriteLine(e.Message);
        return false;
      }
      return true;
    }

  };
}
