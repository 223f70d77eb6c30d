/*
 * Starts the application and holds its shared state. Main installs the exception handlers, fixes
 * the culture to en-US, loads localization, and builds the ray-trace, beam and table-lookup
 * services. It then creates the options and main forms and opens a workspace before entering the
 * message loop. Other code reaches these objects through the static fields here, so they are
 * usable only once Main has assigned them. The remaining members cover license managers, HASP
 * feature checks, the zonal module gate, folder paths and probe enumeration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using HASP;
using ixreLor;
using ZennoRia.Engine;
using ZennoRia.Misc_Forms;
using Microsoft.Win32;
using ZennoRia.PA;
using ZennoRia.Properties;
using SYTAREX.Common;
using SYTAREX.Import;
using SYTAREX.Services;
using static SYTAREX.Services.sytarexRegistry;
using SYTAREX.ShapeModification;
using SYTAREX.UI;
using SYTAREX.UI.Controls;
using SYTAREX.UI.Dialogs;
using SYTAREX.UI.Services;
using ZennoRia.Engine.Solvers;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using MiraRa;
using System.IO;
namespace ZennoRia
{
  static class Program
  {
    #region Variables
    public static frmMain MainForm;
    public static frmOptions Options;
    public static Piece Piece;
    public static esgLayer ReflectiveGeometries;
    public static UndoManager srvUndo;
    public static utTableLookup srvTableLookup;
    public static List<esgLine> colTransducerFaces;
    public static esgRayTrace srvRayTrace;
    public static UTBeam srvBeam;
    public static bool TrialMode;

    public static int SoftwareVersion = 4;
    public static int SchemaVersion = 101;

    public static int intBeamsetNum = 1;
    public static int intProbeNum = 1;

    public static WorkspaceInformation DrawingInfo = new WorkspaceInformation();
    public static bool IgnoreRenderVisibility = false;

    public static string RegSettingsPath
    {
      get
      {

        return "HKEY_LOCAL_MACHINE\\Software\\DorvaVio\\ZennoRia";
      }
    }

    public static string DataPath
    {
      get
      {
        // Registry.GetValue returns the "" default when the DataPath value is missing, but null
        // when the key itself does not exist.
        return (string)Microsoft.Win32.Registry.GetValue(RegSettingsPath, "DataPath", "");
      }
    }

    #endregion

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
      Application.ThreadException += Application_ThreadException;
      Application.CurrentCulture = new System.Globalization.CultureInfo("en-US", true);
      
      // The splash stays up through form construction, licensing and workspace opening, and is
      // hidden only after DoStartupActivities.
      SplashScreen.ShowSplash(Resources.Splash, "", new System.Drawing.Point());
      Piece = new Piece();
      // The locale setting falls back to "English" when nothing is saved.
      StaticLocalization.LoadLocale(Application.StartupPath + @"\ZennoRia.xmloc", AppSetting.Load("Locale", "English"));
      string strLocale = AppSetting.Load("Locale", "English");










      srvRayTrace = new esgRayTrace();
      srvBeam = new UTBeam();
      srvTableLookup = new utTableLookup();
      DrawingInfo = new WorkspaceInformation();
      colTransducerFaces = new List<esgLine>();
      
      // Options must exist before MainForm and DoStartupActivities, because those read settings
      // such as AutoOpenLast from it.
      Options = new frmOptions();
      MainForm = new frmMain();
      MainForm.Text = MainForm.Text;
      MainForm.Visible = true;

      
      
      // Pumps pending messages so the newly shown main form can paint before the slower license
      // and workspace steps.
      Application.DoEvents();
      sytarexScreen.VerifyScreenBounds(MainForm);

      // The flag is saved before Register runs, so registration with the HASP key ID happens only
      // on the first start that finds the flag unset.
      if ((!AppSetting.LoadBool("HASPRegistered")))
     {
       AppSetting.SaveBool("HASPRegistered", true);
        SoftLicense slm = GetLicenseManager();
        slm.Register(HASP.HASPService.KeyID);
      }
      MainForm.Visible = true;


    sytarexScreen.VerifyScreenBounds(MainForm);
      DoStartupActivities(args);
      SplashScreen.HideSplash();

      // Calls the timer handler directly, so a HASP check runs once now rather than waiting for
      // the first timer tick.
      MainForm.timerHASPCheck_Tick(null, null);

      // Until this assignment, MODULE_Zonal keeps its false default.
      MODULE_Zonal = HASPService.KeyHasFeature(EclipseFeatures.ZennoRiaModuleZonal); 

      Application.Run(MainForm);
    }

    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      ErrorMessage.ShowException((Exception)e.ExceptionObject);
    }

    private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
    {
      ErrorMessage.ShowException(e.Exception);
    }

    private static void DoStartupActivities(string[] args)
    {
      // FileInfo resolves a relative argument against the current directory before the workspace
      // is opened.
      if (args.Length > 0)
      {
        try
        {
          MainForm._blnChanged = false;
          System.IO.FileInfo f = new System.IO.FileInfo(args[0]);
          MainForm.WorkspaceOpen(f.FullName);
        }
        catch (Exception ex)
        {
          System.Windows.Forms.MessageBox.Show(ex.Message);
          // The error is shown and then rethrown, so startup stops and the unhandled-exception
          // handler reports it as well.
          throw;
        }
      }
      else
      {
        string strLastSettings = AppSetting.Load("LastOpenWorkspace");
        // The checks short-circuit, so WorkspaceOpen runs only when auto-open is enabled and a
        // path is saved. If any check fails, the saved path is cleared and a new workspace is
        // created.
        if (!Options.AutoOpenLast || string.IsNullOrEmpty(strLastSettings) || !MainForm.WorkspaceOpen(strLastSettings))
        {
          AppSetting.Save("LastOpenWorkspace", "");
          MainForm.cmdFileNewWorkspace_Click(null, null);
        }
      }

      MainForm.Visible = true;
      // Clearing the flag after the open or new-workspace step means startup leaves the workspace
      // marked unchanged.
      MainForm._blnChanged = false;
      // On every start, the .ebwk and .ebrl extensions are associated with this executable and the
      // Document.ico beside it.
      sytarexRegistry.CreateAssociation(System.Windows.Forms.Application.ExecutablePath, sytarexFileSpec.ExtractPath(System.Windows.Forms.Application.ExecutablePath) + "Document.ico", System.Windows.Forms.Application.ProductName, System.Windows.Forms.Application.ProductName + " Workspace", "ebwk");
      sytarexRegistry.CreateAssociation(System.Windows.Forms.Application.ExecutablePath, sytarexFileSpec.ExtractPath(System.Windows.Forms.Application.ExecutablePath) + "Document.ico", System.Windows.Forms.Application.ProductName, System.Windows.Forms.Application.ProductName + " Redlines", "ebrl");
    }
    #region Undo function interface

    public static void UndoSnapshot(string Caption)
    {
      MainForm.UndoSnapshot(Caption);
    }

    #endregion

    public static bool MODULE_Zonal = false;

    /// <summary>
    /// Returns true when the zonal feature was found at startup. Otherwise it shows frmZonal
    /// modally over the main form and returns false, so callers should stop the zonal action.
    /// </summary>
    public static bool ModuleZONALValid()
    {
      if (MODULE_Zonal)
        return true;
      else
      {
        using (frmZonal frm = new frmZonal())
        {
          frm.ShowDialog(MainForm);
        }
        return false;
      }
      
    }

    public static SoftLicense GetLicenseManager()
    {
      SoftLicense slm = new SoftLicense(Application.ProductName, "PRODUCT_CODE_PLACEHOLDER");
      slm.ProductName = "ZennoRia4";
      // Trial use is allowed for the main product, but GetZonalLicenseManager sets AllowTrial to
      // false.
      slm.AllowTrial = true;
      return slm;
    }

    public static SoftLicense GetZonalLicenseManager()
    {
      SoftLicense slm = new SoftLicense("ZennoRiaZONAL", "ZONAL_PRODUCT_CODE_PLACEHOLDER");
      slm.ProductName = "ZennoRiaZONAL";
      slm.AllowTrial = false;
      return slm;
    }




    public static string ReportTemplatePath()
    {
      // With a debugger attached, the templates are taken from two folders above the executable's
      // folder instead of beside it.
      if (System.Diagnostics.Debugger.IsAttached)
        return sytarexFileSpec.ExtractPath(System.Windows.Forms.Application.ExecutablePath) + @"..\..\Report Templates\";

      return sytarexFileSpec.ExtractPath(System.Windows.Forms.Application.ExecutablePath) + @"Report Templates\";
    }


    /// <summary>
    /// Returns a pen that will draw like a typical engineering dimensioning bat wing.
    /// </summary>
    /// <returns></returns>
    public static System.Drawing.Pen DimenstionBar()
    {
      // The colour comes from Options, so that form must already exist. Both ends get arrow caps,
      // and the caller receives a new Pen to dispose.
      System.Drawing.Pen p = new System.Drawing.Pen(Options.DimensionLineColor, 1);
      p.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
      p.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
      return p;
    }

    public static string TempPath()
    {
      // Result always ends with a folder separator; without TEMP (as under Mono) the system's
      // temp folder is used.
      string temp = System.Environment.GetEnvironmentVariable("TEMP");
      return string.IsNullOrEmpty(temp) ? Path.GetTempPath() : temp + @"\";
    }

    public static bool HASPOK()
    {
      return HASPService.KeyHasFeature(EclipseFeatures.ZennoRia4_Standard);
    }


    public static IEnumerable<Probe> Probes
    {
      get
      {
        // Enumeration is lazy, so each pass reads mcolProbes as it is at that moment.
        foreach (ProbeUIBox p in MainForm.mcolProbes)
          yield return p.Probe;
      }
    }

    public static IEnumerable<PAProbe> PAProbes
    {
      get
      {
        foreach (ProbeUIBox p in MainForm.mcolProbes)
        {
          // This is an exact type match, so a box whose runtime type merely derives from
          // PAProbeUIBox is skipped.
          if (p.GetType() == typeof(PAProbeUIBox))
          {
            PAProbeUIBox pAProbe = (PAProbeUIBox)p;
            yield return pAProbe.Probe;
          }
        }
      }
    }
  }
}
