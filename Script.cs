/*
 * Checks a script path entered for an installation. setScript strips surrounding quotes, builds a
 * fully quoted form, and records whether the path is UNC, contains spaces or is the
 * "[UninstallString]" placeholder. Validate then walks through message boxes that offer to add
 * missing quotes and ask for confirmation of non-UNC or missing paths. It returns false as soon as
 * the user declines. getResultScript gives either the text as entered or the quoted form the user
 * accepted. setScript has to come first, because every other member reads the fields it sets.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace BelbeTec {
    class Script {
        /// <summary>
        /// Starts as the text passed to setScript and switches to ScriptWith whenever the user
        /// accepts adding quotes in Validate.
        /// </summary>
        string returnscript;
        string ScriptWith;
        string ScriptWithout;
        /// <summary>
        /// True for paths that begin with two backslashes; driveletter takes the first character
        /// when the second one is a colon.
        /// </summary>
        bool isUNC;
        string driveletter;
        /// <summary>
        /// These flags record the quotes found in the input. Validate sets them when the user
        /// agrees to add quotes, so later checks see the repaired state.
        /// </summary>
        bool beginQuote = false;
        bool endQuote = false;
        bool Spaces = false;
        bool uninstallstring = false;

        public void setScript(string newScript) {
            Detect(newScript);
            returnscript = newScript;
        }

        private void Detect(string newScript) {
            //Entfernen von doppelten Anführungszeichen am Ende und Anfang
            ScriptWithout = RemoveQuotes(newScript);

            //In doppelte Anführungszeichen schreiben
            ScriptWith = AddQuotes(ScriptWithout);

            //Prüfung auf UNC-Pfad
            DetectUNC();

            //Überprüfung ob sich ein Leerzeichen im Pfad/Dateinamen befindet
            DetectSpaces();

            //prüft ob es sich um UninstallString handelt
            if (newScript == "[UninstallString]") { uninstallstring = true; }

        }

        /// <summary>
        /// Example: "C:\a b.exe" with both quotes returns C:\a b.exe and sets both flags. The end
        /// check requires a length above one, so a lone quote counts only as a starting quote and
        /// yields an empty string.
        /// </summary>
        private string RemoveQuotes(string newScript) {
            string Without = newScript;

            if (newScript.StartsWith("\"")) {
                beginQuote = true;

                Without = newScript.Substring(1, (newScript.Length - 1));
            } else {
                beginQuote = false;
            }

            if (newScript.Length > 1 && newScript.EndsWith("\"")) {
                endQuote = true;

                Without = Without.Substring(0, (Without.Length - 1));
            } else {
                endQuote = false;
            }

            return Without;
        }

        /// <summary>
        /// Wraps the unquoted text in quotes, so C:\a b.exe becomes "C:\a b.exe". The length test
        /// handles a single quote character, which both starts and ends with a quote, so that it
        /// still gets a second one; an empty input gives "".
        /// </summary>
        private string AddQuotes(string WithoutQuotes) {
            if (!WithoutQuotes.StartsWith("\"")) {
                WithoutQuotes = "\"" + WithoutQuotes;
            }

            if (WithoutQuotes.Length == 1 || !WithoutQuotes.EndsWith("\"")) {
                WithoutQuotes = WithoutQuotes + "\"";
            }

            return WithoutQuotes;
        }

        private void DetectUNC() {
            if (ScriptWithout.StartsWith("\\\\")) {
                isUNC = true;
            } else if (ScriptWithout.Length > 1 && ScriptWithout.Substring(1, 1) == ":") {
                driveletter = ScriptWithout.Substring(0, 1);
            }
        }

        private void DetectSpaces() {
            Spaces = ScriptWithout.Contains(' ');
        }

        /// <summary>
        /// Local and drive-letter paths are checked directly; UNC paths go through pathExists,
        /// which gives up after three seconds.
        /// </summary>
        public bool Exists() {
            if (isUNC) {
                return pathExists(this.ScriptWithout);
            }
            else {
                return File.Exists(ScriptWithout);
            }
        }

        /// <summary>
        /// Asks about each problem in turn and returns false at the first No, skipping the checks
        /// after it. The quote prompts default to Yes and, when accepted, switch the result to the
        /// quoted form. The non-UNC and missing-file prompts default to No and only confirm saving
        /// the path as it is. The "[UninstallString]" placeholder skips both path checks.
        /// </summary>
        public bool Validate() {
            string msg;

            //Prüfung ob weitere Anführunsgzeichen benötigt werden
            if (beginQuote && !endQuote) {
                msg = "Es wurden ein Anführungszeichen am Script Beginn aber keines am Ende gefunden.\n";
                msg += "Soll das fehlende Anführungszeichen hinzugefügt werden?";
                DialogResult _result = MessageBox.Show(msg, "Warnung", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (_result == DialogResult.No)
                    return false;
                endQuote = true;
                returnscript = ScriptWith;
            }
            if (!beginQuote && endQuote) {
                msg = "Es wurden ein Anführungszeichen am Script Ende aber keines am Beginn gefunden.\n";
                msg += "Soll das fehlende Anführungszeichen hinzugefügt werden?";
                DialogResult _result = MessageBox.Show(msg, "Warnung", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (_result == DialogResult.No)
                    return false;
                beginQuote = true;
                returnscript = ScriptWith;
            }
            // This runs after the two quote-balancing prompts, so it fires only when quotes are
            // missing at both ends, for example for C:\Program Files\setup.exe typed without
            // quotes.
            if (Spaces && (!beginQuote || !endQuote)) {
                msg = "Das Script enthält Leerzeichen, ist aber nicht in Anführungszeichen eingeschlossen.\n";
                msg += "Sollen die fehlenden Anführungszeichen hinzugefügt werden?";
                DialogResult _result = MessageBox.Show(msg, "Warnung", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (_result == DialogResult.No)
                    return false;
                beginQuote = true;
                endQuote = true;
                returnscript = ScriptWith;
            }

            if (!isUNC && !uninstallstring) {
                msg = "Es wurde kein UNC Pfad angegeben. Beachten Sie dass auf dem Zielsystem keine Netzlaufwerke für das angegebene Benutzerkonto verbunden sind. \n";
                msg += "Möchten Sie diese Installationsanweisung so wirklich speichern?";
                DialogResult _result = MessageBox.Show(msg, "Warnung", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (_result == DialogResult.No)
                    return false;
            }
            // If a UNC path does not answer within three seconds, Exists reports false and this
            // prompt appears.
            if (!Exists() && !uninstallstring) {
                msg = "Das angegebene Skript konnte nicht gefunden werden. ";
                msg += "Möchten Sie diese Installationsanweisung so wirklich speichern?";
                DialogResult _result = MessageBox.Show(msg, "Warnung", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (_result == DialogResult.No)
                    return false;
            }
            return true;
        }

        public string getResultScript() {
            return this.returnscript;
        }

        /// <summary>
        /// Runs File.Exists on a separate thread and waits up to 3000 ms, so an unreachable share
        /// cannot hold up the caller for longer. On timeout, the thread is aborted and the result
        /// is false.
        /// </summary>
        private bool pathExists(string path) {
            bool exists = true;
            var t = new Thread(() => exists = File.Exists(path));
            t.Start();
            var endedInTime = t.Join(3000); // 3 second timeout
            if (!endedInTime) {
                exists = false;
                t.Abort();
            }
            return exists;
        }
    }
}
