using System;
using Commons;
using Ethos.Exporters;

namespace Ethos
{
	public class ExporterFactory
	{
        /// <summary>
        /// Returns null for a mode with no exporter, so callers must check the result.
        /// </summary>
        public static Exporter CreateExporter(int exportType, string iFileName)
        {
            if (ExportModes.TEXT == exportType) 
              return new TextExporter(iFileName);
            else if(ExportModes.HMTLMONO == exportType)
              return new HTMLMonoExporter(iFileName);
            else if(ExportModes.HTMLMULTI == exportType)
              return new HTMLMultiExporter(iFileName);
            else if(ExportModes.SQLPHP == exportType)
              return new PHPSQLExporter(iFileName);
            else if(ExportModes.XML == exportType)
              return new XMLExporter(iFileName);
            else if(ExportModes.CSV == exportType)
              return new CSVExporter(iFileName);
              
            return null;

        }
    
        /// <summary>
        /// Both HTML modes share ".html". An unknown mode gives "", so the file name has no
        /// extension.
        /// </summary>
        public static string GetExtensionFromExportType(int exportType)
        {
            string strExt = "";

            if (ExportModes.TEXT == exportType) 
              strExt=".txt";
            else if(ExportModes.HMTLMONO == exportType)
              strExt=".html";
            else if(ExportModes.HTMLMULTI == exportType)
              strExt=".html";
            else if(ExportModes.SQLPHP == exportType)
              strExt=".sql";
            else if(ExportModes.XML == exportType)
              strExt=".xml";
            else if(ExportModes.CSV == exportType)
              strExt=".csv";


            return strExt;
        }
    
        public static string GetDefaultFileName(int exportType)
        {
    
            string ret;
            DateTime dt = DateTime.Today;

            // For example, a catalog named "Jazz" exported on 3 July 2024 gives "Jazz 07 03 2024".
            // The date uses the current culture, so the digits may not be ASCII.
            ret = Commons.Utils.SanitizeFileName(Ethos.TheCatalog.Name) + " " + dt.ToString("MM dd yyyy") ;
            
            ret+= GetExtensionFromExportType(exportType);

            return ret;
       }
    }
}
