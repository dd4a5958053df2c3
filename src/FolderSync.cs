/// <summary>
/// Reads a source folder path from the last line of a text file and copies that folder's whole tree
/// into the fixed folder c:\Vault_Kopie. SyncFolders gets the root from TryReadTargetPath, which
/// adds a trailing backslash; CopyDirectory then walks the tree recursively and hands each file to
/// CopyFile. Files are skipped if their path contains "$unlocked" or if an existing copy's
/// last-write time is within two seconds; all other files are overwritten. Nothing in the target is
/// deleted.
/// </summary>
internal static class FolderSync
{
    public static void SyncFolders()
    {
        // path stays "" when reading fails; result 0 means a usable path was read and 1 means it
        // was not.
        string path;
        int result;
        if ( TryReadTargetPath("Pfad_Vault_Kopieren.txt", out path) )
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        if ( result == 0 )
        {
            // The same path is passed as root and as start directory, so the top-level relative
            // part is empty and the tree lands directly in c:\Vault_Kopie; e.g. root D:\V\ with
            // subfolder D:\V\A maps to c:\Vault_Kopie\A.
            CopyDirectory(path, path, "c:\\Vault_Kopie");
        }
    }


    private static bool TryReadTargetPath(string fileName, out string path)
    {
        path = "";
        if ( System.IO.File.Exists(fileName) )
        {
            string text;
            System.IO.StreamReader streamReader = new System.IO.StreamReader(fileName);
            // Only the last line read is kept, so a file that ends in an empty line yields "" and
            // the method returns false without any message.
            while ( ( text = streamReader.ReadLine() ) != null )
            {
                path = text;
            }
            streamReader.Close();

            if ( path.Length <= 0 )
            {
                return false;
            }

            // The trailing backslash makes Substring(rootPath.Length) in CopyDirectory yield "A"
            // rather than "\A" for D:\V\A; a leading backslash would make Path.Combine treat the
            // part as rooted and drop the target root.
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
    private static void CopyDirectory(string rootPath, string directory, string targetRoot)
    {
        string targetDirectory = System.IO.Path.Combine(targetRoot, directory.Substring(rootPath.Length));
        if ( !System.IO.Directory.Exists(targetDirectory) )
        {
            System.IO.Directory.CreateDirectory(targetDirectory);
        }

        string[] files = System.IO.Directory.GetFiles(directory);
        for ( int i = 0; i < files.Length; i++ )
        {
            CopyFile(files[i], targetDirectory);
        }

        string[] directories = System.IO.Directory.GetDirectories(directory);
        for ( int i = 0; i < directories.Length; i++ )
        {
            CopyDirectory(rootPath, directories[i], targetRoot);
        }
    }

    private static void CopyFile(string sourceFile, string targetDirectory)
    {
        // The test runs on the full path, so a folder whose name contains "$unlocked" also
        // excludes every file beneath it.
        if ( sourceFile.Contains("$unlocked") )
        {
            return;
        }

        string targetFile = targetDirectory + "\\" + System.IO.Path.GetFileName(sourceFile);
        if ( System.IO.File.Exists(targetFile) )
        {
            System.IO.FileInfo sourceInfo = new System.IO.FileInfo(sourceFile);
            System.IO.FileInfo targetInfo = new System.IO.FileInfo(targetFile);
            // Abs makes the check direction-free, so a target that is newer by more than two
            // seconds is still overwritten; e.g. 1.4 s apart skips the file, 2.0 s copies it.
            System.TimeSpan timeSpan = sourceInfo.LastWriteTime - targetInfo.LastWriteTime;
            if ( System.Math.Abs(timeSpan.TotalSeconds) < 2.0 )
            {
                return;
            }
        }

        try
        {
            System.IO.File.Copy(sourceFile, targetFile, true);
            // Clears the read-only flag so that later copies can overwrite this file. A failed
            // copy is reported and the loop moves on to the next file.
            if ( ( System.IO.File.GetAttributes(targetFile) & System.IO.FileAttributes.ReadOnly ) == System.IO.FileAttributes.ReadOnly )
            {
                System.IO.File.SetAttributes(targetFile, System.IO.File.GetAttributes(targetFile) & ~System.IO.FileAttributes.ReadOnly);
            }
        }
        catch (System.Exception ex)
        {
            MessageBoxEx.Show(ex.Message, "Fehler", System.Windows.Forms.MessageBoxButtons.OK,
                              System.Windows.Forms.MessageBoxIcon.Error);
        }
    }
}
