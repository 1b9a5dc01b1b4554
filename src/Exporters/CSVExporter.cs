/*
 * Writes the selected albums, or their tracks, to a CSV file. Export writes one header row, then
 * calls exportAlbum for each album. That either writes one album row or passes each chosen track
 * to exportTrack, with the album columns as a prefix. Every field uses the same template from the
 * settings (delimiter, value, delimiter, separator), and the last separator is cut from each row.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using static Ethos.Ethos;

namespace Ethos.Exporters
{
    public class CSVExporter : Exporter
    {
        /// <summary>
        /// The path Export writes to; MainFile only proposes a name and does not read this field.
        /// </summary>
        private string mainFileName;

        public CSVExporter(string iFileName)
        {
            mainFileName = iFileName;
        }

        /// <summary>
        /// The catalog name, made valid for a file name, plus today's month, day and four-digit
        /// year separated by spaces.
        /// </summary>
        public override String MainFile()
        {
            DateTime date = DateTime.Today;
            return Commons.Utils.SanitizeFileName(TheCatalog.Name) + " " + date.ToString("MM dd yyyy") + ".csv";
        }

        private void exportTrack(Track track, string albumData, StreamWriter w)
        {
            string fieldSeparator = Settings.GetString("export|csv|fieldSeparator");
            // The separator setting can spell a tab as the two characters "\t" or as "<tab>" in
            // any letter case; both become a real tab, while ";" stays as it is.
            if ("\\t" == fieldSeparator || "<tab>" == fieldSeparator.ToLower()) fieldSeparator = "\t";

            // With delimiter " and separator ; each field takes the form "x"; so the built string
            // ends with a separator.
            string trackData = Meta.BuildMetaDataString(
                ExportManager.TYPE_CSV,
                Settings.GetString("export|csv|fieldDelimiter") + MetaDataManager.WILDCARD + Settings.GetString("export|csv|fieldDelimiter") + fieldSeparator,
                track);

            // Cuts that trailing separator: "a";"b"; becomes "a";"b".
            trackData = trackData.Substring(0, trackData.Length - fieldSeparator.Length);

            // albumData still ends with its separator, so album and track fields join into one
            // row.
            w.WriteLine(albumData + trackData);
        }

        private void exportAlbum(Album album, StreamWriter w, ref ArrayList askedTracks, Boolean considerTracks)
        {
            string fieldSeparator = Settings.GetString("export|csv|fieldSeparator");
            if ("\\t" == fieldSeparator || "<tab>" == fieldSeparator.ToLower()) fieldSeparator = "\t";

            string albumData = Meta.BuildMetaDataString(
                ExportManager.TYPE_CSV,
                Settings.GetString("export|csv|fieldDelimiter") + MetaDataManager.WILDCARD + Settings.GetString("export|csv|fieldDelimiter") + fieldSeparator,
                album);

            // With track export on, an album gets one row per exported track, and none if no track
            // qualifies; otherwise it gets one album row.
            if (Settings.GetBool("export|exportTracks"))
            {
                foreach (Track current in album)
                    if (!considerTracks || (considerTracks && askedTracks.Contains(current)))
                            exportTrack(current, albumData, w);
            }
            else
            {
                albumData = albumData.Substring(0, albumData.Length - fieldSeparator.Length);
                w.WriteLine(albumData);
            }
        }

        public override Boolean Export(ref ProgressBar iProgressBar, ref ArrayList askedAlbums, ref ArrayList askedTracks, Boolean considerTracks)
        {
            bool result = true;

            FileStream fs = null;
            StreamWriter w = null;
            try
            {
                // FileMode.Create replaces any existing file of that name.
                fs = new FileStream(mainFileName, FileMode.Create);
                w = new StreamWriter(fs);

                iProgressBar.Maximum = askedAlbums.Count;
                iProgressBar.Value = 0;
                iProgressBar.Visible = true;

                string fieldSeparator = Settings.GetString("export|csv|fieldSeparator");
                if ("\\t" == fieldSeparator || "<tab>" == fieldSeparator.ToLower()) fieldSeparator = "\t";

                string headerRec = "";
                // The last argument picks the header fields: EN_ALBUM for album columns only, EN_ALL
                // for album and track columns.
                if (!Settings.GetBool("export|exportTracks"))
                {
                    // Album only header
                    headerRec = Meta.BuildHeader(
                        ExportManager.TYPE_CSV,
                        Settings.GetString("export|csv|fieldDelimiter") + MetaDataManager.WILDCARD + Settings.GetString("export|csv|fieldDelimiter") + fieldSeparator,
                        "",
                        MetaDataManager.EN_ALBUM);
                }
                else
                {
                    // Album and track header
                    headerRec = Meta.BuildHeader(
                        ExportManager.TYPE_CSV,
                        Settings.GetString("export|csv|fieldDelimiter") + MetaDataManager.WILDCARD + Settings.GetString("export|csv|fieldDelimiter") + fieldSeparator,
                        "",
                        MetaDataManager.EN_ALL);
                }
                // The header also ends with a separator and is trimmed the same way.
                headerRec = headerRec.Substring(0, headerRec.Length - fieldSeparator.Length);
                
                w.WriteLine(headerRec);

                foreach (Album al in askedAlbums)
                {
                    iProgressBar.PerformStep();
                    exportAlbum(al, w, ref askedTracks, considerTracks);
                }
            }
            catch (Exception e)
            {
                iProgressBar.Visible = false;
                Console.WriteLine(e.StackTrace);
                Log.Error("An error has occured during export : " + e.Message);
                result = false;
            }
            iProgressBar.Visible = false;
            // Closing the writer flushes buffered rows and closes the FileStream under it.
            if (w != null) w.Close();

            return result;
        }

    }
}
