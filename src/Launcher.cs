/*
 * Starts a bundled Java runtime on a jar and returns without waiting. It shows a message box
 * instead when the runtime's release file lacks the 1.8 marker, when javaw.exe is missing, or when
 * any exception is thrown. Paths resolve from the launcher's own directory, with one fallback each
 * for runtime and jar.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

class Launcher {
    [STAThread]
    static void Main() {
        try {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string runtimeDir = Path.Combine(baseDir, "runtime");
            
            // Fallback to nested structure
            if (!Directory.Exists(runtimeDir)) {
                // The parent location is not checked; if it lacks a runtime, the javaw.exe check
                // below reports it.
                runtimeDir = Path.Combine(baseDir, "..", "runtime");
            }
            
            string javaBin = Path.Combine(runtimeDir, "bin", "javaw.exe");
            string releaseFile = Path.Combine(runtimeDir, "release");

            // Version Guard: Forced Java 1.8
            if (File.Exists(releaseFile)) {
                string content = File.ReadAllText(releaseFile);
                // A missing release file skips this check, but a present one without the 1.8
                // marker stops the launch.
                if (content.IndexOf("JAVA_VERSION=\"1.8") == -1) {
                    MessageBox.Show("Wrong Java version detected. This app requires JRE 1.8.", "ePotpis Version Error");
                    return;
                }
            }

            string jarPath = Path.Combine(baseDir, "app", "sclgs.jar");
            
            // Check for JAR in the root folder if the primary location fails
            if (!File.Exists(jarPath)) {
                // If neither jar exists, Java is still started and fails on its own class path.
                jarPath = Path.Combine(baseDir, "sclgs.jar");
            }

            if (!File.Exists(javaBin)) {
                MessageBox.Show("JRE 1.8 not found at: " + javaBin, "ePotpis Path Error");
                return;
            }

            ProcessStartInfo psi = new ProcessStartInfo() {
                FileName = javaBin,
                // Disables D3D and forces Windows DPI awareness for Java
                Arguments = String.Format("-Dsun.java2d.d3d=false -Dsun.java2d.dpiaware=true -cp \"{0}\" com.fennotix.Main", jarPath),
                WorkingDirectory = Path.GetDirectoryName(jarPath), 
                UseShellExecute = false,
                CreateNoWindow = true
            };

            Process.Start(psi);
        } catch (Exception e) {
            MessageBox.Show("Launcher Error: " + e.Message, "ePotpis Critical Error");
        }
    }
}
