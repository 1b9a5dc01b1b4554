/*
 * Exports a catalog as a MySQL script plus a set of PHP pages that sit beside it. The script goes
 * to the path given to the constructor and creates and fills album, track and category tables. The
 * PHP pages and an "inc" include folder go into that script's directory. Each page is built by
 * reading a template from a "php" folder next to the executable and replacing %-prefixed
 * placeholders with values taken from the export settings. Export runs the SQL part first and the
 * PHP part second. Each output file is written in its own try block, so a failure is logged, the
 * result becomes false, and the remaining files are still written.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

using Ethos;
using Commons;
using static Ethos.Ethos;

namespace Ethos.Exporters
{
	/// <summary>
	/// Holds only the output path. Every other input is read from Settings, Meta, CSS and
	/// TheCatalog at the time each method runs, so settings changed between Export calls change the
	/// output.
	/// </summary>
	public class PHPSQLExporter : Exporter
	{
        /// <summary>
        /// Name of the template folder under the executable's directory. The include templates are
        /// one level deeper, in its INC_DIRNAME subfolder.
        /// </summary>
        private const string PHP_FOLDER_NAME = "php" ;

        /// <summary>
        /// Placeholder tokens searched for literally by string.Replace in the template lines. No
        /// token is a prefix of another, so the order of the Replace calls does not change which
        /// text is matched.
        /// </summary>
        private const string PH_TRACK_SORT_CRITERION1                   = "%TRACK_SORT_CRITERION1" ;
        private const string PH_TRACK_SORT_ORDER1                       = "%TRACK_SORT_ORDER1" ;
        private const string PH_ALBUM_SORT_CRITERION1                   = "%ALBUM_SORT_CRITERION1" ;
        private const string PH_ALBUM_SORT_ORDER1                       = "%ALBUM_SORT_ORDER1" ;
        private const string PH_TRACK_SORT_CRITERION2                   = "%TRACK_SORT_CRITERION2" ;
        private const string PH_TRACK_SORT_ORDER2                       = "%TRACK_SORT_ORDER2" ;
        private const string PH_ALBUM_SORT_CRITERION2                   = "%ALBUM_SORT_CRITERION2" ;
        private const string PH_ALBUM_SORT_ORDER2                       = "%ALBUM_SORT_ORDER2" ;
        private const string PH_USE_CAT                                 = "%USECAT" ;
        private const string PH_ALBUM_ATTRIBUTES                        = "%ALBUM_ATTRIBUTES" ;
        private const string PH_ALBUM_FIELDS                            = "%ALBUM_FIELDS" ;
        private const string PH_TRACK_ATTRIBUTES                        = "%TRACK_ATTRIBUTES" ;
        private const string PH_TRACK_FIELDS							= "%TRACK_FIELDS" ;
        private const string PH_IMAGE_EXTENSION                         = "%IMAGE_EXT" ;
        private const string PH_HOSTNAME                                = "%HOSTNAME" ;
        private const string PH_USERNAME                                = "%USERNAME" ;
        private const string PH_PASSWORD                                = "%PASSWORD" ;
        private const string PH_BASENAME                                = "%BASENAME" ;

        /// <summary>
        /// Name of the PHP function that duration expressions are wrapped in when the page
        /// templates are filled.
        /// </summary>
        private const string FORMAT_TIME_FUNC_NAME                      = "formatTime" ;
        /// <summary>
        /// Each of these names is used twice: as the template's name under the "php" folder and as
        /// the output file's name under mainFilePath. The three include files live in INC_DIRNAME
        /// on both sides.
        /// </summary>
        private const string INC_DIRNAME                                = "inc" ;
        private const string CATALOG_FILENAME                           = "catalog.php" ;
        private const string ALBUM_FILENAME                             = "album.php" ;
        private const string SEARCHBAR_FILENAME                         = "searchBar.php" ;
        private const string SEARCHRESULTS_FILENAME                     = "searchResults.php" ;
        private const string COMMONS_INC_FILENAME						= "ethosCommons.inc.php" ;
        private const string UTILS_INC_FILENAME                         = "utils.inc.php" ;
        private const string SQL_INC_FILENAME                           = "_sql.inc.php" ;

        /// <summary>
        /// mainFileName is the full path of the SQL script. mainFilePath is the directory part
        /// before its last separator, where the PHP pages and the include folder are written.
        /// </summary>
        string mainFileName ;
        string mainFilePath ;

        public PHPSQLExporter( string iFileName )
        {
            mainFileName    = iFileName ;
            // The name must contain a directory separator. With none, LastIndexOf returns -1 and
            // Substring(0, -1) throws ArgumentOutOfRangeException, so construction fails. For a
            // name whose last separator is at index 7, the directory is its first 7 characters.
            int pos			= mainFileName.LastIndexOf( Path.DirectorySeparatorChar ) ;
            mainFilePath    = mainFileName.Substring( 0, pos ) ;
        }

        /// <summary>
        /// Builds a suggested script name from the sanitized catalog name, a space, today's date as
        /// two-digit month, day and four-digit year separated by spaces, and ".sql". It does not
        /// read mainFileName.
        /// </summary>
        public override string MainFile()
        {
            DateTime date = DateTime.Today ;
            return Utils.SanitizeFileName( TheCatalog.Name ) + " " + date.ToString( "MM dd yyyy" ) + ".sql" ;
        }

        /// <summary>
        /// Returns one column definition for a CREATE TABLE statement: the meta's label, a space,
        /// then the column type. For a string meta labelled TITLE with a trim length of 80, the
        /// result is "TITLE varchar(80) NOT NULL default ''".
        /// </summary>
        private string getSQLDefinition( long metaID )
        {
            string ret = "" ;
            ret += Meta.GetLabel( metaID ) + " " ;
            int metaType = Meta.GetDataType( metaID ) ;
            switch( metaType )
            {
                // This maps meta types to column types: numeric gives an unsigned int defaulting to 0,
                // string a varchar sized by the trim length, and category a signed int
                // defaulting to -1. Any other type gets only its label.
                case MetaInfo.DT_NUMERIC : ret += "int(10) unsigned NOT NULL default '0'" ; break ;
                case MetaInfo.DT_STRING : ret += "varchar(" + Meta.GetTrimLength( metaID ) + ") NOT NULL default ''" ; break ;
                case MetaInfo.DT_CATEGORY : ret += "int(10) NOT NULL default '-1'" ; break ;
            }
            return ret ;
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped. In the reverse order, the backslash
        /// added before each quote would itself be doubled, and \' would end the SQL string early.
        /// Example: O'Neil\ becomes O\'Neil\\. A null text throws NullReferenceException.
        /// </summary>
        private static string escapeSQLString( string text )
        {
            return text.Replace( "\\", "\\\\" ).Replace( "'", "\\'" ) ;
        }

        /// <summary>
        /// Writes the eth_albums CREATE statement and one INSERT per album. The column set is a
        /// bitmask of meta IDs, and each meta from Meta is tested against it with a bitwise AND.
        /// The same mask and the same enumeration order are used for both the columns and the
        /// values, which keeps each value aligned with its column.
        /// </summary>
        private void exportSQLAlbums( StreamWriter w, ref ArrayList askedAlbums )
        {
            // Replace mode drops and rebuilds the table. In any other mode an existing table and its
            // rows are kept, and the new rows are added to them.
            if( Settings.GetInt32( "export|php|sqlMode" ) == (int) PHPSQLMode.Replace )
                w.WriteLine( "DROP TABLE IF EXISTS eth_albums;" ) ;
            w.WriteLine( "CREATE TABLE IF NOT EXISTS eth_albums (" ) ;

            // ID_ID is always added because the PRIMARY KEY line below names it. The sort criteria
            // are added so that the ORDER BY columns used by the PHP pages exist in the table.
            long albumAttributes  = Settings.GetLong( "export|meta|albumsAttributes" ) ;
            albumAttributes      |= MetaDataManager.ID_ID ;
            albumAttributes      |= Settings.GetLong( "export|meta|albumsSortBy1" ) ;
            // -1 marks "no second sort key". In two's complement -1 has every bit set, so OR-ing
            // it in would turn every meta into a column.
            if( -1 != Settings.GetLong( "export|meta|albumsSortBy2" ) )
                albumAttributes |= Settings.GetLong( "export|meta|albumsSortBy2" ) ;
            // When the search bar is on, ID_ARTIST is forced into the column set. The search pages
            // query columns from the same set.
            if( Settings.GetBool( "export|php|doSearchBar" ) )
                albumAttributes     |= MetaDataManager.ID_ARTIST ;

            // Each column line ends with ", " because the PRIMARY KEY clause always follows, so
            // the last column never leaves a trailing comma before ")".
            foreach( long metaId in Meta )
                if( (metaId & albumAttributes) > 0 )
                    w.WriteLine( getSQLDefinition( metaId ) + ", " ) ;
            w.WriteLine( "PRIMARY KEY(" + Meta.GetLabel( MetaDataManager.ID_ID ) + ")" ) ;

            w.WriteLine( ") TYPE=MyISAM;" ) ;
            w.WriteLine( "" ) ;

            // isFirst puts ", " between values but not before the first one. It is reset for every
            // row.
            bool isFirst = true ;
            string text = "" ;
            foreach (Album album in askedAlbums)
            {
                // No column list is given, so values match columns only by position. The loop
                // below must visit the metas in the same order and with the same mask as the
                // CREATE statement.
                w.Write( "INSERT INTO eth_albums VALUES(" ) ;
                isFirst = true ;
                foreach( long metaId in Meta )
                    if( (metaId & albumAttributes) > 0 )
                    {
                        // Every value, numeric ones included, is written as a quoted and escaped
                        // string taken from the content's ToString.
                        text = Meta.GetContentFromMeta( metaId, album ).ToString() ;
                        if( isFirst )
                            isFirst = !isFirst ;
                        else
                            w.Write( ", " ) ;
                        w.Write( "'" + escapeSQLString( text ) + "'" ) ;
                    }
                w.WriteLine( ");" ) ;
            }
        }

        /// <summary>
        /// Writes the eth_tracks CREATE statement and its rows. Tracks are reached only through
        /// askedAlbums, so a track in askedTracks whose album is not asked is not written. When
        /// considerTracks is false, every track of every asked album is written.
        /// </summary>
        private void exportSQLTracks( StreamWriter w, ref ArrayList askedAlbums, ref ArrayList askedTracks, bool considerTracks )
        {
            if( Settings.GetInt32( "export|php|sqlMode" ) == (int) PHPSQLMode.Replace )
                w.WriteLine( "DROP TABLE IF EXISTS eth_tracks;" ) ;
            w.WriteLine( "CREATE TABLE IF NOT EXISTS eth_tracks (" ) ;

            // The column mask is built the same way as for albums, from the track settings: ID_ID,
            // the sort keys (with -1 meaning no second key) and ID_ARTIST when the search bar is
            // on.
            long trackAttributes  = Settings.GetLong( "export|meta|tracksAttributes" ) ;
            trackAttributes      |= MetaDataManager.ID_ID ;
            trackAttributes      |= Settings.GetLong( "export|meta|tracksSortBy1" ) ;
            if( -1 != Settings.GetLong( "export|meta|tracksSortBy2" ) )
                trackAttributes |= Settings.GetLong( "export|meta|tracksSortBy2" ) ;
            if( Settings.GetBool( "export|php|doSearchBar" ) )
                trackAttributes |= MetaDataManager.ID_ARTIST ;

            foreach( long metaId in Meta )
                if( (metaId & trackAttributes) > 0 )
                    w.WriteLine( getSQLDefinition( metaId ) + ", " ) ;
            // ALBUM_ID is declared after every meta column, as the INSERT loop below appends the
            // album ID last in each row.
            w.WriteLine( "ALBUM_ID int(10) unsigned NOT NULL default '0'," ) ;
            w.WriteLine( "PRIMARY KEY(" + Meta.GetLabel( MetaDataManager.ID_ID ) + ")" ) ;

            w.WriteLine( ") TYPE=MyISAM;" ) ;
            w.WriteLine( "" ) ;

            bool isFirst = true ;
            string text = "" ;
            foreach( Album album in askedAlbums )
                foreach( Track track in album )
                    if( !considerTracks || (considerTracks && askedTracks.Contains(track)) )
                    {
                        w.Write( "INSERT INTO eth_tracks VALUES(" ) ;
                        isFirst = true ;
                        foreach( long metaId in Meta )
                            if( (metaId & trackAttributes) > 0 )
                            {
                                // The separator is written here before the value is fetched; the
                                // album loop fetches first. Both give the same output.
                                if( isFirst )
                                    isFirst = !isFirst ;
                                else
                                    w.Write( ", " ) ;
                                text = Meta.GetContentFromMeta( metaId, track ).ToString() ;
                                w.Write( "'" + escapeSQLString( text ) + "'" ) ;
                            }
                        // The owning album's ID is appended as the last value. It fills the
                        // ALBUM_ID column that links each track row to its eth_albums row.
                        w.Write( ", '" + album.ID.ToString() + "'" ) ;
                        w.WriteLine( ");" ) ;
                    }
        }

        /// <summary>
        /// Writes a fixed three-column eth_categories table, independent of the meta settings.
        /// </summary>
        private void exportSQLCats( StreamWriter w )
        {
            if( Settings.GetInt32( "export|php|sqlMode" ) == (int) PHPSQLMode.Replace )
                w.WriteLine( "DROP TABLE	IF EXISTS eth_categories;") ;
            w.WriteLine( "CREATE TABLE IF NOT EXISTS eth_categories (" ) ;

            w.WriteLine( "ID int(10) unsigned NOT NULL default '0'," ) ;
            w.WriteLine( "NAME varchar(60) NOT NULL default ''," ) ;
            // The default '#000000' is seven characters, the full width of the COLOR column.
            w.WriteLine( "COLOR varchar(7) NOT NULL default '#000000'," ) ;
            w.WriteLine( "PRIMARY KEY(ID)" ) ;

            w.WriteLine( ") TYPE=MyISAM;" ) ;
            w.WriteLine( "" ) ;

            // IDs are assigned from 1 in the order TheCatalog.Categories enumerates. They come
            // from position, not from a value stored on the category, so reordering the categories
            // changes the IDs.
            int id = 1 ;
            foreach( Category cat in TheCatalog.Categories )
            {
                w.Write( "INSERT INTO eth_categories VALUES(" ) ;
                w.Write( "'" + id + "', " ) ;
                w.Write( "'" + escapeSQLString( cat.Name ) + "', " ) ;
                w.Write( "'" + Utils.GetColorCodeFromColor( cat.Col ) + "' " ) ;
                w.WriteLine( ");" ) ;
                id ++ ;
            }
        }

        /// <summary>
        /// Writes the whole SQL script: a USE statement for the configured database, then albums,
        /// tracks and, if any exist, categories, each section separated by a blank line.
        /// FileMode.Create truncates an existing file. Any exception is logged and turns the result
        /// false, and the writer is closed either way, so a script cut short by an error stays on
        /// disk.
        /// </summary>
        private bool exportSQL( ref ArrayList askedAlbums, ref ArrayList askedTracks, bool considerTracks )
        {
            FileStream fs       = null ;
            StreamWriter sw     = null ;
            bool success        = true ;
            try
            {
                fs = new FileStream( mainFileName, System.IO.FileMode.Create ) ;
                sw = new StreamWriter( fs ) ;

                sw.WriteLine( "USE " + Settings.GetString( "export|php|dbName" ) + ";" ) ;

                exportSQLAlbums( sw, ref askedAlbums ) ;
                sw.WriteLine( "" ) ;

                exportSQLTracks( sw, ref askedAlbums, ref askedTracks, considerTracks ) ;
                sw.WriteLine( "") ;

                // With no categories, no eth_categories statement is written at all. In Replace
                // mode this also means an existing categories table is not dropped.
                if( TheCatalog.Categories.Count > 0 )
                    exportSQLCats( sw ) ;
            }
            catch( Exception ex )
            {
                Log.Error( "An error has occured during export : " + ex.Message ) ;
                Console.WriteLine( ex.StackTrace ) ;
                success = false ;
            }
            // Closing the writer flushes its buffer and closes the underlying stream. The later
            // fs.Close then has no further effect.
            if( sw != null )
                sw.Close() ;
            if( fs != null )
                fs.Close() ;

            return success ;
        }

        /// <summary>
        /// Fills catalog.php through w, in this order: document head, published images, header,
        /// optional search bar, index marks, category index, then the catalog template with its
        /// placeholders replaced, then footer and document foot. Images are written to the script's
        /// directory as a side effect.
        /// </summary>
        private void exportPHPCatalog( StreamWriter w, ref ArrayList askedAlbums )
        {
            string destDirectory= Path.GetDirectoryName( mainFileName ) ;
            HTMLCommon base_   = new HTMLCommon( ExportManager.TYPE_PHP ) ;

            // The templates are found relative to the executable's directory, not the working
            // directory.
            int pos			= Application.ExecutablePath.LastIndexOf( Path.DirectorySeparatorChar  ) ;
            string path     = Application.ExecutablePath.Substring( 0, pos ) ;

            FileStream fs   = null ;
            StreamReader sr = null ;
            string line     = "" ;

            base_.WriteDocumentHead( w, destDirectory,
                Settings.GetInt32("export|innerData") == 1 ) ;

            // Track pictures are published only when tracks are exported and the withoutPics
            // setting is off. Album thumbnails depend only on the albumPics setting.
            if( Settings.GetBool( "export|exportTracks" ) &&
                !Settings.GetBool( "export|php|withoutPics" ) )
                base_.PublishPics( destDirectory ) ;
            if( Settings.GetBool( "export|php|albumPics" ) )
                base_.PublishAlbumThumbnails( askedAlbums, destDirectory ) ;
            if( CSS.MainBGPic !="" ) base_.PublishMainBG( destDirectory ) ;
            if( CSS.HeaderBGPic !="" ) base_.PublishHeaderBG( destDirectory ) ;
            base_.WriteHeader( w ) ;

            if( Settings.GetBool( "export|php|doSearchBar" ) )
            {
                // The search bar template is copied line by line without substitution. Closing the
                // reader also closes fs.
                fs = new FileStream( path + Path.DirectorySeparatorChar + PHP_FOLDER_NAME + Path.DirectorySeparatorChar + SEARCHBAR_FILENAME,
                    System.IO.FileMode.Open ) ;
                sr = new StreamReader( fs ) ;
                line = sr.ReadLine() ;
                while( line != null )
                {
                    w.WriteLine( line ) ;
                    line = sr.ReadLine() ;
                }
                sr.Close() ;
            }

            base_.WriteUpperIndexMarks( w, askedAlbums ) ;

            base_.WriteCategoriesIndex( w ) ;

            w.WriteLine( "<BR/><BR/>" ) ;

            // The empty Album only serves as the target for BuildMetaMetaDataString. The two calls
            // differ only in the boolean flag and in the "$album->" prefix, and they produce the
            // text for the %ALBUM_ATTRIBUTES and %ALBUM_FIELDS placeholders.
            Album target_   = new Album() ;
            string albumCat = Meta.BuildMetaMetaDataString( ExportManager.TYPE_PHP,
                "$sepFirst " + MetaDataManager.LABEL_WILDCARD + " $sepLast ", target_, true, "$album->" ) ;
            string albumData    = Meta.BuildMetaMetaDataString( ExportManager.TYPE_PHP,
                "$sepFirst " + MetaDataManager.LABEL_WILDCARD + " $sepLast ", target_, false, "" ) ;
            string timeMeta = "$album->" + Meta.GetLabel( MetaDataManager.ID_DURATION ) ;
            // Each occurrence of the duration expression is replaced by `".formatTime(<expr>)."`.
            // In PHP this closes the surrounding double-quoted string, concatenates the formatted
            // value and reopens the string. It therefore only works where the placeholder sits
            // inside a double-quoted PHP string. For a duration labelled DURATION,
            // $album->DURATION becomes ".formatTime($album->DURATION).".
            albumCat = albumCat.Replace( timeMeta, "\"." + FORMAT_TIME_FUNC_NAME + "(" + timeMeta + ").\"" ) ;

            fs = new FileStream( path + Path.DirectorySeparatorChar + PHP_FOLDER_NAME + Path.DirectorySeparatorChar + CATALOG_FILENAME,
                System.IO.FileMode.Open ) ;
            sr = new StreamReader( fs ) ;
            line = sr.ReadLine() ;
            while( line != null )
            {
                // Only the first album sort criterion and the album attribute and field
                // placeholders are replaced here. Any other token in this template is copied as
                // written.
                line = line.Replace( PH_ALBUM_SORT_CRITERION1,
                    Meta.GetLabel( Settings.GetLong( "export|meta|albumsSortBy1") ) ) ;
                line = line.Replace( PH_ALBUM_ATTRIBUTES, albumCat ) ;
                line = line.Replace( PH_ALBUM_FIELDS, albumData ) ;
                w.WriteLine( line ) ;
                line = sr.ReadLine() ;
            }
            sr.Close() ;

            base_.WriteFooter( w ) ;
            base_.WriteDocumentFoot( w ) ;
        }

        /// <summary>
        /// Fills album.php. When headerOnMainOnly is set, the header is replaced by an opening
        /// MAINBODY div. The matching footerOnMainOnly branch at the end writes the closing div, so
        /// the two settings are expected to agree.
        /// </summary>
        private void exportPHPAlbum( StreamWriter w )
        {
            string destDirectory    = Path.GetDirectoryName( mainFileName ) ;
            HTMLCommon base_        = new HTMLCommon( ExportManager.TYPE_PHP ) ;

            base_.WriteDocumentHead( w, destDirectory,
                Settings.GetInt32("export|innerData") == 1 ) ;

            if( !Settings.GetBool( "export|php|headerOnMainOnly" ) )
                base_.WriteHeader( w ) ;
            else
                w.WriteLine( "<DIV CLASS=\"MAINBODY\">" ) ;

            Album headerAlbum  = new Album() ;
            // The \\\" sequences produce \" in the output, an escaped quote inside a PHP
            // double-quoted string. The label wildcard appears twice, once as the visible label
            // and once after $album-> as the property that is read.
            string albCat = Meta.BuildMetaMetaDataString( ExportManager.TYPE_PHP,
                "<TR CLASS=\\\"ALBUMDATA\\\"><TD CLASS=\\\"ALBUMLABEL\\\">" + MetaDataManager.LABEL_WILDCARD +" :</TD><TD VALIGN=\\\"middle\\\">$album->" + MetaDataManager.LABEL_WILDCARD + "</TD></TR>", headerAlbum, false, "" ) ;

            Track target_       = new Track() ;
            string trackCat     = Meta.BuildMetaMetaDataString( ExportManager.TYPE_PHP,
                "<TD> " + MetaDataManager.LABEL_WILDCARD + " </TD>", target_, true, "$track->" ) ;
            string trackData    = Meta.BuildMetaMetaDataString( ExportManager.TYPE_PHP,
                "$sepFirst " + MetaDataManager.LABEL_WILDCARD + " $sepLast ", target_, false, "" ) ;

            // Album and track durations use different prefixes here, so each string gets its own
            // formatTime replacement.
            string timeMeta = "$album->" + Meta.GetLabel( MetaDataManager.ID_DURATION ) ;
            albCat      = albCat.Replace( timeMeta, "\"." + FORMAT_TIME_FUNC_NAME + "(" + timeMeta + ").\"" ) ;
            timeMeta    = "$track->" + Meta.GetLabel( MetaDataManager.ID_DURATION ) ;
            trackCat    = trackCat.Replace( timeMeta, "\"." + FORMAT_TIME_FUNC_NAME + "(" + timeMeta + ").\"" ) ;

            int pos					= Application.ExecutablePath.LastIndexOf( Path.DirectorySeparatorChar  ) ;

            FileStream fs           = new FileStream( Application.ExecutablePath.Substring( 0, pos ) + Path.DirectorySeparatorChar + PHP_FOLDER_NAME + Path.DirectorySeparatorChar + ALBUM_FILENAME,
                System.IO.FileMode.Open ) ;
            StreamReader sr         = new StreamReader( fs ) ;
            string line             = sr.ReadLine() ;
            while( line != null )
            {
                // This template receives track attributes, track fields and album attributes, but
                // not %ALBUM_FIELDS.
                line = line.Replace( PH_TRACK_ATTRIBUTES, trackCat ) ;
                line = line.Replace( PH_TRACK_FIELDS, trackData ) ;
                line = line.Replace( PH_ALBUM_ATTRIBUTES, albCat ) ;
                w.WriteLine( line ) ;
                line = sr.ReadLine() ;
            }
            sr.Close() ;

            if( !Settings.GetBool( "export|php|footerOnMainOnly" ) )
                base_.WriteFooter( w ) ;
            else
                w.WriteLine( "</DIV>" ) ;

            base_.WriteDocumentFoot( w ) ;
        }

        /// <summary>
        /// Fills searchResults.php. The search bar template is always copied here, whatever the
        /// doSearchBar setting is.
        /// </summary>
        private void exportPHPSearchResults( StreamWriter w )
        {
            string destDirectory= Path.GetDirectoryName( mainFileName ) ;
            HTMLCommon base_   = new HTMLCommon( ExportManager.TYPE_PHP ) ;

            base_.WriteDocumentHead( w, destDirectory,
                Settings.GetInt32("export|innerData") == 1 ) ;

            if( CSS.MainBGPic !="" ) base_.PublishMainBG( destDirectory ) ;
            if( CSS.HeaderBGPic !="" ) base_.PublishHeaderBG( destDirectory ) ;
            base_.WriteHeader( w ) ;

            int pos	= Application.ExecutablePath.LastIndexOf( Path.DirectorySeparatorChar ) ;

            FileStream            fs= new FileStream( Application.ExecutablePath.Substring( 0, pos ) + Path.DirectorySeparatorChar + PHP_FOLDER_NAME + Path.DirectorySeparatorChar + SEARCHBAR_FILENAME,
                System.IO.FileMode.Open ) ;
            StreamReader sr         = new StreamReader( fs ) ;
            string line             = sr.ReadLine() ;
            while( line != null )
            {
                w.WriteLine( line ) ;
                line = sr.ReadLine() ;
            }
            sr.Close() ;

            base_.WriteCategoriesIndex( w ) ;

            w.Write("<BR/><BR/>" ) ;

            // Album and track strings both use the "$entity->" prefix. One timeMeta value
            // therefore wraps the durations in both strings, unlike the album page, which needs
            // two.
            Album target_       = new Album() ;
            string albCat       = Meta.BuildMetaMetaDataString( ExportManager.TYPE_PHP,
                "$sepFirst " + MetaDataManager.LABEL_WILDCARD + " $sepLast ", target_, true, "$entity->" ) ;
            string albData      = Meta.BuildMetaMetaDataString( ExportManager.TYPE_PHP,
                "$sepFirst " + MetaDataManager.LABEL_WILDCARD + " $sepLast ", target_, false, "" ) ;
            Track trgtTrck      = new Track() ;
            string tracCat      = Meta.BuildMetaMetaDataString( ExportManager.TYPE_PHP,
                "<TD> " + MetaDataManager.LABEL_WILDCARD + " </TD>", trgtTrck, true, "$entity->" ) ;
            string tracData     = Meta.BuildMetaMetaDataString( ExportManager.TYPE_PHP,
                "$sepFirst " + MetaDataManager.LABEL_WILDCARD + " $sepLast ", trgtTrck, false, "" ) ;

            string timeMeta     = "$entity->" + Meta.GetLabel( MetaDataManager.ID_DURATION ) ;
            albCat              = albCat.Replace( timeMeta, "\"." + FORMAT_TIME_FUNC_NAME + "(" + timeMeta + ").\"" ) ;
            tracCat             = tracCat.Replace( timeMeta, "\"." + FORMAT_TIME_FUNC_NAME + "(" + timeMeta + ").\"" ) ;

            // This recomputes the same separator index as above and reuses fs and sr for the
            // second template.
            pos  = Application.ExecutablePath.LastIndexOf( Path.DirectorySeparatorChar ) ;

            fs = new FileStream( Application.ExecutablePath.Substring( 0, pos ) + Path.DirectorySeparatorChar + PHP_FOLDER_NAME + Path.DirectorySeparatorChar + SEARCHRESULTS_FILENAME,
                System.IO.FileMode.Open ) ;
            sr = new StreamReader( fs ) ;
            line = sr.ReadLine() ;
            while( line != null )
            {
                line = line.Replace( PH_TRACK_ATTRIBUTES, tracCat ) ;
                line = line.Replace( PH_TRACK_FIELDS, tracData ) ;
                line = line.Replace( PH_ALBUM_ATTRIBUTES, albCat ) ;
                line = line.Replace( PH_ALBUM_FIELDS, albData ) ;
                w.WriteLine( line ) ;
                line = sr.ReadLine() ;
            }
            sr.Close() ;

            base_.WriteFooter( w ) ;
            base_.WriteDocumentFoot( w ) ;
        }

        /// <summary>
        /// Writes the PHP side in a fixed order: the inc folder, the commons include with sort and
        /// image settings, the SQL include with connection settings, a verbatim copy of the utils
        /// include, then catalog.php, album.php and searchResults.php. Each step has its own try
        /// block, so a failed step only clears success and the following steps still run.
        /// </summary>
        private bool exportPHP( ref ArrayList askedAlbums )
        {
			FileStream fs           = null ;
			StreamWriter sw         = null ;
			bool success			= true ;

			int pos					= Application.ExecutablePath.LastIndexOf( Path.DirectorySeparatorChar  ) ;
			string path			    = Application.ExecutablePath.Substring( 0, pos ) ;

            /////////////////////////////////////////////////////////////////////////
            // creating include directory
            /////////////////////////////////////////////////////////////////////////
            try
            {
                // CreateDirectory does nothing when the folder already exists, so repeated exports
                // reuse it.
                Directory.CreateDirectory( mainFilePath + Path.DirectorySeparatorChar + INC_DIRNAME ) ;

                fs = new FileStream( mainFilePath + Path.DirectorySeparatorChar + INC_DIRNAME + Path.DirectorySeparatorChar + COMMONS_INC_FILENAME,
                    System.IO.FileMode.Create ) ;
                sw = new StreamWriter( fs ) ;

                FileStream ifs = new FileStream( path + Path.DirectorySeparatorChar + PHP_FOLDER_NAME + Path.DirectorySeparatorChar + INC_DIRNAME + Path.DirectorySeparatorChar + COMMONS_INC_FILENAME,
                    System.IO.FileMode.Open ) ;
                StreamReader isr = new StreamReader( ifs ) ;
                string line     = isr.ReadLine() ;
                // Each sort direction defaults to ASC and becomes DESC when its matching inverse
                // setting is on.
                string trackdr  = "ASC" ;
                string albumdr  = "ASC" ;
                string trackdr2 = "ASC" ;
                string albumdr2 = "ASC" ;
                if( Settings.GetBool( "export|meta|albumsInverse1" ) )
                    albumdr = "DESC" ;
                if( Settings.GetBool( "export|meta|albumsInverse2" ) )
                    albumdr2 = "DESC" ;
                if( Settings.GetBool("export|meta|tracksInverse1" ) )
                    trackdr = "DESC" ;
                if( Settings.GetBool("export|meta|tracksInverse2" ) )
                    trackdr2 = "DESC" ;

                // Without album pictures, the extension placeholder becomes the literal text
                // "none". Otherwise it becomes the extension mapped from the chosen format ID.
                string imgFormat    = "none" ;
                if( Settings.GetBool( "export|php|albumPics" ) )
                    imgFormat       = ImageFormatHelper.GetExtensionFromID( Settings.GetInt32( "export|php|albumPicFormat" ) ) ;

                // Category use is based only on the album attributes setting. bool.ToString writes
                // "True" or "False", which PHP reads as its case-insensitive boolean constants.
                bool useCat         = ((Settings.GetLong( "export|meta|albumsAttributes" ) & MetaDataManager.ID_CAT) != 0 ) ;

                while( line != null )
                {
                    line = line.Replace( PH_TRACK_SORT_CRITERION1,
                        Meta.GetLabel( Settings.GetLong("export|meta|tracksSortBy1") ) ) ;
                    // A second criterion of -1 is replaced by an empty string. The matching order
                    // placeholder is still replaced with ASC or DESC.
                    if( Settings.GetLong( "export|meta|tracksSortBy2") != -1 )
                        line = line.Replace( PH_TRACK_SORT_CRITERION2,
                            Meta.GetLabel( Settings.GetLong("export|meta|tracksSortBy2") ) ) ;
                    else
                        line = line.Replace( PH_TRACK_SORT_CRITERION2, "") ;
                    line = line.Replace( PH_TRACK_SORT_ORDER1, trackdr) ;
                    line = line.Replace( PH_TRACK_SORT_ORDER2, trackdr2) ;

                    line = line.Replace( PH_ALBUM_SORT_CRITERION1,
                        Meta.GetLabel( Settings.GetLong("export|meta|albumsSortBy1") ) ) ;
                    if( Settings.GetLong( "export|meta|albumsSortBy2") != -1 )
                        line = line.Replace( PH_ALBUM_SORT_CRITERION2,
                            Meta.GetLabel( Settings.GetLong("export|meta|albumsSortBy2") ) ) ;
                    else
                        line = line.Replace( PH_ALBUM_SORT_CRITERION2, "") ;
                    line = line.Replace( PH_ALBUM_SORT_ORDER1, albumdr) ;
                    line = line.Replace( PH_ALBUM_SORT_ORDER2, albumdr2) ;

                    line = line.Replace( PH_IMAGE_EXTENSION, imgFormat ) ;
                    line = line.Replace( PH_USE_CAT, useCat.ToString() ) ;
                    sw.WriteLine( line ) ;
                    line = isr.ReadLine() ;
                }
                isr.Close() ;
            }
            catch( Exception ex )
            {
                Ethos.Log.Error( "An error has occured during export : " + ex.Message ) ;
                Console.WriteLine( ex.StackTrace ) ;
				success = false ;
            }
            // sw is reused for every output file. Closing it here also closes the fs it wraps
            // before the next block reassigns both.
            if( sw != null )
                sw.Close() ;

			try
            {
                fs = new FileStream( mainFilePath + Path.DirectorySeparatorChar + INC_DIRNAME + Path.DirectorySeparatorChar + SQL_INC_FILENAME,
                    System.IO.FileMode.Create ) ;
                sw = new StreamWriter( fs ) ;

                FileStream ifs = new FileStream( path + Path.DirectorySeparatorChar + PHP_FOLDER_NAME + Path.DirectorySeparatorChar + INC_DIRNAME + Path.DirectorySeparatorChar + SQL_INC_FILENAME,
                    System.IO.FileMode.Open ) ;
                StreamReader isr = new StreamReader( ifs ) ;
                string line = isr.ReadLine() ;

                while( line != null )
                {
                    // The four connection settings are substituted into the SQL include as they
                    // are stored.
                    line = line.Replace( PH_HOSTNAME, Settings.GetString("export|php|dbHost") ) ;
                    line = line.Replace( PH_USERNAME, Settings.GetString("export|php|dbLogin") ) ;
                    line = line.Replace( PH_PASSWORD, Settings.GetString("export|php|dbPassword") ) ;
                    line = line.Replace( PH_BASENAME, Settings.GetString("export|php|dbName") ) ;
                    sw.WriteLine( line ) ;
                    line = isr.ReadLine() ;
                }
                isr.Close() ;
            }
            catch( Exception ex )
            {
                Ethos.Log.Error( ex.Message ) ;
                Console.WriteLine( ex.StackTrace ) ;
				success = false ;
            }
            // If the block above failed before assigning a new writer, sw still refers to the
            // previous, already closed writer, and Close on it has no further effect.
            if( sw != null )
                sw.Close() ;
            try
            {
                // The utils include is copied unchanged, and the final true argument overwrites
                // any existing copy.
                File.Copy( path + Path.DirectorySeparatorChar + PHP_FOLDER_NAME + Path.DirectorySeparatorChar + INC_DIRNAME + Path.DirectorySeparatorChar + UTILS_INC_FILENAME, mainFilePath + Path.DirectorySeparatorChar + INC_DIRNAME + Path.DirectorySeparatorChar + UTILS_INC_FILENAME, true ) ;
            }
            catch( Exception ex )
            {
                Ethos.Log.Error( ex.Message ) ;
                Console.WriteLine( ex.StackTrace ) ;
				success = false ;
            }

            try
            {
                // The page files are written directly into mainFilePath, next to the SQL script.
                fs = new FileStream( mainFilePath + Path.DirectorySeparatorChar + CATALOG_FILENAME,
                    System.IO.FileMode.Create ) ;
                sw = new StreamWriter( fs ) ;

                exportPHPCatalog( sw, ref askedAlbums ) ;
            }
            catch( Exception ex )
            {
                Ethos.Log.Error( ex.Message ) ;
                Console.WriteLine( ex.StackTrace ) ;
				success = false ;
            }
            if( sw != null )
                sw.Close() ;

            try
            {
                fs = new FileStream( mainFilePath + Path.DirectorySeparatorChar + ALBUM_FILENAME,
                    System.IO.FileMode.Create ) ;
                sw = new StreamWriter( fs ) ;

                exportPHPAlbum( sw ) ;
            }
            catch( Exception ex )
            {
                Ethos.Log.Error( ex.Message ) ;
                Console.WriteLine( ex.StackTrace ) ;
				success = false ;
            }
            if( sw != null )
                sw.Close() ;

			try
            {
                fs = new FileStream( mainFilePath + Path.DirectorySeparatorChar + SEARCHRESULTS_FILENAME,
                    System.IO.FileMode.Create ) ;
                sw = new StreamWriter( fs ) ;
                exportPHPSearchResults( sw ) ;
            }
            catch( Exception ex )
            {
                Ethos.Log.Error( "An error has occured during export : " + ex.Message ) ;
                Console.WriteLine( ex.StackTrace ) ;
				success = false ;
            }
			if( sw != null )
                sw.Close() ;

			return success ;
        }

		/// <summary>
		/// Only the SQL part uses askedTracks and considerTracks. The PHP pages are built from
		/// askedAlbums and the settings alone.
		/// </summary>
		public override bool Export( ref ProgressBar	iProgressBar,
			ref ArrayList	askedAlbums, ref ArrayList askedTracks, bool considerTracks )
		{
			// The PHP export runs even when the SQL export failed. The result is false when either
			// of them failed.
			bool sqlDone = exportSQL( ref askedAlbums, ref askedTracks, considerTracks ) ;
            // The PHP export runs even if the SQL export above failed.
            bool phpDone = exportPHP( ref askedAlbums ) ;
            return sqlDone && phpDone ;
		}

	}
}
