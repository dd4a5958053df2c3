internal static class FolderSync
{
    /// <summary>
    /// Copies the folder named in the settings file to the fixed local target. The copy happens
    /// only when a usable source path was read.
    /// </summary>
    public static void SyncFolders()
    {
        string path;
        int file;
        if ( TryReadTargetPath("Pfad_Vault_Kopieren.txt", out path) )
        {
            file = 0;
        }
        else
        {
            file = 1;
        }
        if ( file == 0 )
        {
            // The same path is passed as root and as start folder. Stripping the root therefore
            // leaves an empty relative part, so the top level lands directly in the target folder.
            CopyDirectory(path, path, "c:\\Vault_Kopie");
        }
    }


    /// <summary>
    /// Uses the last line of the file, including an empty last line, which makes the method return
    /// false. It appends a trailing backslash so the string replace in CopyDirectory cuts the root
    /// cleanly. A path that does not exist shows an error and returns false. A missing file returns
    /// false silently.
    /// </summary>
    private static bool TryReadTargetPath(string fileName, out string path)
    {
        path = "";
        if ( System.IO.File.Exists(fileName) )
        {
            string text;
            System.IO.StreamReader streamReader = new System.IO.StreamReader(fileName);
            while ( ( text = streamReader.ReadLine() ) != null )
            {
                path = text;
            }
            streamReader.Close();

            if ( path.Length <= 0 )
            {
                return false;
            }

            if ( !path.EndsWith("\\") )
            {
                path += "\\";
            }

            if ( System.IO.Directory.Exists(path) )
            {
                return true;
            }

            MessageBoxEx.Show("Das Zielverzeichnis " + path + " existiert nicht", "Fehler", System.Windows.Forms.MessageBoxButtons.OK,
                              System.Windows.Forms.MessageBoxIcon.Error);
        }

        return false;
    }

    /// <summary>
    /// Mirrors a folder tree recursively. The relative part is what follows the root text at the
    /// start of the current path.
    /// </summary>
    private static void CopyDirectory(string apath, string di, string apathnew)
    {
        string text = System.IO.Path.Combine(apathnew, di.Substring(apath.Length));
        if ( !System.IO.Directory.Exists(text) )
        {
            System.IO.Directory.CreateDirectory(text);
        }

        string[] files = System.IO.Directory.GetFiles(di);
        for ( int i = 0; i < files.Length; i++ )
        {
            CopyFile(files[i], text);
        }

        string[] directories = System.IO.Directory.GetDirectories(di);
        for ( int i = 0; i < directories.Length; i++ )
        {
            CopyDirectory(apath, directories[i], apathnew);
        }
    }

    private static void CopyFile(string f1, string di2)
    {
        // Files whose full path contains "$unlocked" anywhere are skipped, including every file
        // below a folder with that marker in its name.
        if ( f1.Contains("$unlocked") )
        {
            return;
        }

        string text = di2 + "\\" + System.IO.Path.GetFileName(f1);
        if ( System.IO.File.Exists(text) )
        {
            System.IO.FileInfo fileInfo2 = new System.IO.FileInfo(f1);
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(text);
            // Treats files whose write times differ by less than two seconds, in either direction,
            // as unchanged. The check does not compare size or content.
            System.TimeSpan timeSpan = fileInfo2.LastWriteTime - fileInfo.LastWriteTime;
            if ( System.Math.Abs(timeSpan.TotalSeconds) < 2.0 )
            {
                return;
            }
        }

        try
        {
            System.IO.File.Copy(f1, text, true);
            // Clears the read-only flag so that later copies can overwrite this file. A failed
            // copy is reported and the loop moves on to the next file.
            if ( ( System.IO.File.GetAttributes(text) & System.IO.FileAttributes.ReadOnly ) == System.IO.FileAttributes.ReadOnly )
            {
                System.IO.File.SetAttributes(text, System.IO.File.GetAttributes(text) & ~System.IO.FileAttributes.ReadOnly);
            }
        }
        catch (System.Exception ex)
        {
            MessageBoxEx.Show(ex.Message, "Fehler", System.Windows.Forms.MessageBoxButtons.OK,
                              System.Windows.Forms.MessageBoxIcon.Error);
        }
    }
}
