/*
 * Maps an ExportManager type constant to the matching exporter object, its file extension, and a
 * default output file name built from the catalog name and today's date. GetDefaultFileName takes
 * its extension from GetExtensionFromExportType, so a type missing there yields a name with no
 * extension.
 */
using System;
using Commons;
using Ethos.Exporters;

namespace Ethos
{
	public class ExporterFactory
	{
        public static Exporter CreateExporter(int exportType, string iFileName)
        {
            if (ExportManager.TYPE_TEXT == exportType) 
              return new TextExporter(iFileName);
            else if(ExportManager.TYPE_HTMLMONO == exportType)
              return new HTMLMonoExporter(iFileName);
            else if(ExportManager.TYPE_HTMLMULTI == exportType)
              return new HTMLMultiExporter(iFileName);
            else if(ExportManager.TYPE_PHP == exportType)
              return new PHPSQLExporter(iFileName);
            else if(ExportManager.TYPE_XML == exportType)
              return new XMLExporter(iFileName);
            else if(ExportManager.TYPE_CSV == exportType)
              return new CSVExporter(iFileName);
              
            // Any type not listed above yields null, so callers have to check the result.
            return null;

        }
    
        public static string GetExtensionFromExportType(int exportType)
        {
            // Stays empty for an unknown type. Both HTML types share .html.
            string strExt = "";

            if (ExportManager.TYPE_TEXT == exportType) 
              strExt=".txt";
            else if(ExportManager.TYPE_HTMLMONO == exportType)
              strExt=".html";
            else if(ExportManager.TYPE_HTMLMULTI == exportType)
              strExt=".html";
            else if(ExportManager.TYPE_PHP == exportType)
              strExt=".sql";
            else if(ExportManager.TYPE_XML == exportType)
              strExt=".xml";
            else if(ExportManager.TYPE_CSV == exportType)
              strExt=".csv";


            return strExt;
        }
    
        public static string GetDefaultFileName(int exportType)
        {
    
            string ret;
            DateTime dt = DateTime.Today;

            // The name is the sanitized catalog name, a space, then the date as two-digit month,
            // two-digit day and four-digit year separated by spaces. For a CSV export that gives
            // the name, a space, MM dd yyyy, then .csv.
            ret = Commons.Utils.SanitizeFileName(Ethos.TheCatalog.Name) + " " + dt.ToString("MM dd yyyy") ;
            
            ret+= GetExtensionFromExportType(exportType);

            return ret;
       }
    }
}
