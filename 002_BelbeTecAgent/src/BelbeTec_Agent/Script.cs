/*
 * Checks an installation script command line typed as text before it is saved. setScript strips
 * one leading and one trailing quote, builds a fully quoted copy, and records which quotes were
 * present, whether the text has spaces, whether it starts as a UNC path, and whether it is the
 * [UninstallString] placeholder. Validate then shows a Windows Forms Yes/No dialog for each
 * problem found. It may switch the kept text to the quoted copy, and returns false as soon as the
 * user answers No. setScript must run before Validate, and Validate before getResultScript, which
 * returns the text to keep.
 */
using System;
using System.IO;
using System.Threading;
using System.Linq;

namespace BelbeTec
{
    class Script
    {
        /// <summary>
        /// Holds the input exactly as given until Validate accepts a quote fix, which replaces it
        /// with ScriptWith.
        /// </summary>
        private string returnscript;
        /// <summary>
        /// ScriptWithout has at most one quote removed from each end, and ScriptWith is that text
        /// wrapped in exactly one pair of quotes.
        /// </summary>
        private string ScriptWith;
        private string ScriptWithout;
        /// <summary>
        /// Only ever set to true, when the unquoted text begins with two backslashes; it selects
        /// the timed existence check in Exists.
        /// </summary>
        private bool isUNC;
        private string driveletter;
        private bool beginQuote;
        private bool endQuote;
        private bool Spaces;
        private bool uninstallstring;

        public void setScript(string newScript)
        {
            Detect(newScript);
            returnscript = newScript;
        }

        private void Detect(string newScript)
        {
            //Mögliche Schläge
            // ""c\files\setup.exe" -q"
            // c:\files\setup.exe"
            // "files\setup.exe

            ScriptWithout = RemoveQuotes(newScript);
            // Quotes are rebuilt from the stripped text, so a one-sided input such as "C:\a
            // b\setup.exe still yields a fully quoted ScriptWith.
            ScriptWith = AddQuotes(ScriptWithout);
            DetectUNC();
            DetectSpaces();

            // Matched against the raw input, so a quoted form of the placeholder is not
            // recognised; when it matches, Validate skips the UNC and existence prompts.
            if (newScript == "[UninstallString]")
            {
                uninstallstring = true;
            }
        }

        private string RemoveQuotes(String newScript)
        {
            string resultWithout = newScript;

            if (newScript.StartsWith("\""))
            {
                beginQuote = true;
                resultWithout = newScript.Substring(1, newScript.Length - 1);
            }
            else
            {
                beginQuote = false;
            }

            // The length guard stops a lone quote character from counting as both the opening and
            // the closing quote: for that input only beginQuote is set and the result is empty.
            if (newScript.Length > 1 && newScript.EndsWith("\""))
            {
                endQuote = true;
                resultWithout = resultWithout.Substring(0, resultWithout.Length - 1);
            }
            else
            {
                endQuote = false;
            }

            return resultWithout;
        }

        private string AddQuotes(String WithoutQuotes)
        {
            if (!WithoutQuotes.StartsWith("\""))
            {
                WithoutQuotes = "\"" + WithoutQuotes;
            }
            if (WithoutQuotes.Length == 1 || !WithoutQuotes.EndsWith("\""))
            {
                WithoutQuotes = WithoutQuotes + "\"";
            }

            return WithoutQuotes;
        }

        private void DetectUNC()
        {
            //"c:\\files\\install.exe" -q
            if (ScriptWithout.StartsWith("\\\\"))
            {
                isUNC = true;
            }
            else
            {
                // A colon in the second position, as in c:\files\setup.exe, marks a drive path,
                // and its first character is kept as the drive letter.
                if (ScriptWithout.Length > 1 && ScriptWithout.Substring(1, 1) == ":")
                {
                    driveletter = ScriptWithout.Substring(0, 1);
                }
            }
            
        }

        private void DetectSpaces()
        {
            Spaces = ScriptWithout.Contains(' ');
        }

        public bool Exists()
        {
            if (isUNC)
            {
                return pathExists(ScriptWithout);
            }
            else
            {
                return File.Exists(ScriptWithout);
            }   
        }

        public bool Validate()
        {
            Boolean returnvalue = true;

            string message;
            // The one-sided checks run before the space check and set the missing flag when the
            // user answers Yes, so a script quoted at one end that also has spaces is asked about
            // only once.
            if (beginQuote & !endQuote)
            {
                message = "Es wurden ein Anführungszeichen am Script Beginn aber keines am Ende gefunden.\n";
                message += "Soll das fehlende Anführungszeichen hinzugefügt werden?";

                if ((System.Windows.Forms.MessageBox.Show(message, "Warnung", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1)) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }
                else
                {
                    endQuote = true;
                    returnscript = ScriptWith;
                }
            }

            if (!beginQuote & endQuote)
            {
                message = "Es wurden ein Anführungszeichen am Script Ende aber keines am Beginn gefunden.\n";
                message += "Soll das fehlende Anführungszeichen hinzugefügt werden?";

                if ((System.Windows.Forms.MessageBox.Show(message, "Warnung", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1)) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }
                else
                {
                    beginQuote = true;
                    returnscript = ScriptWith;
                }

            }

            if (Spaces & (!beginQuote | !endQuote))
            {
                message = "Das Script enthält Leerzeichen, ist aber nicht in Anführungszeichen eingeschlossen.\n";
                message = message + "Sollen die fehlenden Anführungszeichen hinzugefügt werden?";

                if ((System.Windows.Forms.MessageBox.Show(message, "Warnung", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1)) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }
                else
                {
                    beginQuote = true;
                    endQuote = true;
                    returnscript = ScriptWith;
                }
            }

            // Unlike the quote prompts, this prompt and the next default to No (Button2) and leave
            // the result unchanged; Yes only lets saving go ahead.
            if (!isUNC & !uninstallstring)
            {
                message = "Es wurde kein UNC Pfad angegeben. Beachten Sie dass auf dem Zielsystem keine Netzlaufwerke für das angegebene Benutzerkonto verbunden sind. \n";
                message = message + "Möchten Sie diese Installationsanweisung so wirklich speichern?";

                if ((System.Windows.Forms.MessageBox.Show(message, "Warnung", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2)) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }
            }

            // For UNC paths Exists uses the timed check, so an unreachable share shows this prompt
            // only after up to three seconds.
            if (!Exists() & !uninstallstring)
            {
                message = "Das angegebene Skript konnte nicht gefunden werden. ";
                message = message + "Möchten Sie diese Installationsanweisung so wirklich speichern?";

                if ((System.Windows.Forms.MessageBox.Show(message, "Warnung", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2)) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }
            }

            return returnvalue;
        }

        public string getResultScript()
        {
            return returnscript;
        }

        private bool pathExists(string path)
        {
            bool exists = true;

            // File.Exists runs on its own thread so that a hanging network path cannot block the
            // dialog flow beyond the timeout; the lambda writes the captured exists variable.
            Thread fileCheckThread = new Thread(() =>
            {
                exists = File.Exists(@path);
            });
            fileCheckThread.Start();

            var joined = fileCheckThread.Join(3000);

            if (!joined)
            {
                // A check still running after 3000 ms counts as missing, and the worker thread is
                // aborted.
                exists = false;
                fileCheckThread.Abort();
            }

            return exists;
        }
    }
}
