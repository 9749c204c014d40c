/*
 * Starts the report designer by joining all command-line arguments into one template name, loading
 * that template if one was given, then opening the designer.
 */
using System;
using System.Windows.Forms;

using JalveVex.Reporting;
using JalveVex.Reporting.Components;


namespace ReportDesigner
{
    class RunDesigner
    {
        [STAThread]
        static void Main( string[] args ) 
        {
            ReportGenerator generator = new ReportGenerator();
            string argStr = string.Empty;
            if( args.Length > 0 )
            {
                argStr = args[0];
            }
            // Arguments are rejoined with single spaces, so "My" and "Report.xml" become "My
            // Report.xml".
            for( int i = 1; i < args.Length; i++ )
            {
                argStr += " " + args[i];
            }
            
            // With no arguments nothing is loaded and the designer opens with an empty string.
            if( argStr.Length > 0 )
            {
              generator.LoadTemplate( argStr );
            }
            generator.DesignTemplate( argStr );
        }

    }
}
