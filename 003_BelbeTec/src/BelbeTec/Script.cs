/*
 * Holds an install command path entered by the user, derives quoted and unquoted forms of it, and
 * checks it before it is saved. setScript must be called first, because Detect fills the quote,
 * space, UNC and drive-letter state from the raw text, and Validate and Exists read that state
 * later. Validate shows a fixed series of German Yes/No warnings and may replace the stored text
 * with the fully quoted form. It returns false as soon as the user declines one, and
 * getResultScript then returns whatever text is stored at that point.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace BelbeTec
{
    internal class Script
    {
        /// <summary>
        /// Text handed back by getResultScript; it starts as the raw input and is switched to
        /// ScriptWith whenever Validate adds missing quotes.
        /// </summary>
        private string returnscript;
        private string ScriptWith;
        private string ScriptWithout;
        private bool isUNC;
        private string driveletter;
        /// <summary>
        /// Whether the raw input started or ended with a double quote; Validate sets these to true
        /// once the user agrees to add a missing quote.
        /// </summary>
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
            // Order matters: ScriptWith is built from the unquoted text, and the UNC and space
            // checks read ScriptWithout, so it must be set first.
            ScriptWithout = RemoveQuotes(newScript);
            ScriptWith = AddQuotes(ScriptWithout);
            DetectUNC();
            DetectSpaces();
            // The literal placeholder [UninstallString] skips the UNC and existence warnings in
            // Validate.
            if (newScript == "[UninstallString]")
            {
                uninstallstring = true;
            }
        }

        private string RemoveQuotes(string newScript)
        {
            string result = newScript;
            if (newScript.StartsWith("\""))
            {
                beginQuote = true;
                result = newScript.Substring(1, newScript.Length - 1);
            }
            else
            {
                beginQuote = false;
            }
            // The Length > 1 guard keeps a lone quote from counting as both opening and closing:
            // for that input beginQuote is true, endQuote false and the result is empty.
            if (newScript.Length > 1 && newScript.EndsWith("\""))
            {
                endQuote = true;
                // Trims from result, not newScript, so a leading quote already removed stays
                // removed: "a" becomes a.
                result = result.Substring(0, result.Length - 1);
            }
            else
            {
                endQuote = false;
            }
            return result;
        }

        private string AddQuotes(string WithoutQuotes)
        {
            if (!WithoutQuotes.StartsWith("\""))
            {
                WithoutQuotes = "\"" + WithoutQuotes;
            }
            // The Length == 1 test covers a string that is only the quote just added, so empty
            // input becomes a single quote and then two quotes.
            if (WithoutQuotes.Length == 1 || !WithoutQuotes.EndsWith("\""))
            {
                WithoutQuotes += "\"";
            }
            return WithoutQuotes;
        }

        private void DetectUNC()
        {
            // Two leading backslashes mark a UNC path; otherwise a colon as the second character
            // records the first character as the drive letter, e.g. C:\setup.cmd gives C.
            if (ScriptWithout.StartsWith("\\\\"))
            {
                isUNC = true;
                return;
            }
            if (ScriptWithout.Length > 1 && ScriptWithout.Substring(1, 1) == ":")
            {
                driveletter = ScriptWithout.Substring(0, 1);
            }
        }

        private void DetectSpaces()
        {
            Spaces = ScriptWithout.Contains(' ');
        }

        public bool Exists()
        {
            // UNC paths go through pathExists, which bounds the wait on a network share; local
            // paths are checked directly.
            if (isUNC)
            {
                return pathExists(ScriptWithout);
            }
            return System.IO.File.Exists(ScriptWithout);
        }

        /// <summary>
        /// Each prompt appears only when its condition holds, and a No returns false at once,
        /// keeping returnscript as it stands at that moment.
        /// </summary>
        public bool Validate()
        {
            string message;
            if (beginQuote & !endQuote)
            {
                message = "Es wurden ein Anführungszeichen am Script Beginn aber keines am Ende gefunden.\n";
                message += "Soll das fehlende Anführungszeichen hinzugefügt werden?";
                if (MessageBox.Show(message, "Warnung", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return false;
                }
                endQuote = true;
                returnscript = ScriptWith;
            }
            if (!beginQuote & endQuote)
            {
                message = "Es wurden ein Anführungszeichen am Script Ende aber keines am Beginn gefunden.\n";
                message += "Soll das fehlende Anführungszeichen hinzugefügt werden?";
                if (MessageBox.Show(message, "Warnung", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return false;
                }
                beginQuote = true;
                returnscript = ScriptWith;
            }
            // Runs after the two single-quote checks, so text they already fixed is not asked
            // about again. Example: "C:\a b.cmd, quoted only at the start, prompts once, and on
            // Yes becomes "C:\a b.cmd".
            if (Spaces & (!beginQuote | !endQuote))
            {
                message = "Das Script enthält Leerzeichen, ist aber nicht in Anführungszeichen eingeschlossen.\n";
                message += "Sollen die fehlenden Anführungszeichen hinzugefügt werden?";
                if (MessageBox.Show(message, "Warnung", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return false;
                }
                beginQuote = true;
                endQuote = true;
                returnscript = ScriptWith;
            }
            // This prompt and the next default to No (Button2) and only warn; answering Yes leaves
            // the text unchanged.
            if (!isUNC & !uninstallstring)
            {
                message = "Es wurde kein UNC Pfad angegeben. Beachten Sie dass auf dem Zielsystem keine Netzlaufwerke für das angegebene Benutzerkonto verbunden sind. \n";
                message += "Möchten Sie diese Installationsanweisung so wirklich speichern?";
                if (MessageBox.Show(message, "Warnung", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return false;
                }
            }
            // Exists reads ScriptWithout, so surrounding quotes do not affect the file check.
            if (!Exists() & !uninstallstring)
            {
                message = "Das angegebene Skript konnte nicht gefunden werden. ";
                message += "Möchten Sie diese Installationsanweisung so wirklich speichern?";
                if (MessageBox.Show(message, "Warnung", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        public string getResultScript()
        {
            return returnscript;
        }

        private bool pathExists(string path)
        {
            // Runs File.Exists on a separate thread and waits at most 3000 ms; on timeout the
            // result is forced to false and the thread is aborted, so a share that does not answer
            // in time counts as missing.
            bool exists = true;
            Thread worker = new Thread(() =>
            {
                exists = System.IO.File.Exists(path);
            });
            worker.Start();
            bool finished = worker.Join(3000);
            if (!finished)
            {
                exists = false;
                worker.Abort();
            }
            return exists;
        }
    }
}
