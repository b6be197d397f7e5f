namespace CyveniaExe;

using System;
using System.IO;
using System.Linq;

/* Provides utility functions for cyvenia. */
public static class Cyvenia
{
    /* Recursively returns all files in directory 'dir'
      and in all of its subdirectories. */
    internal static string[] GetFilesRec(string dir)
    {
        var files = Directory.GetFiles(dir);
        var subs = Directory.GetDirectories(dir);
        // Files of this folder come before those of its subfolders.
        return files.Concat(subs.Select(GetFilesRec).SelectMany(x => x))
             .ToArray();
    }

    /* Recursively returns all those '.aifs' and '.aifm' files in
      'dir' and in all its subdirectories, for which a '.qrz' file with
      the same name also exists. */
    internal static string[] aifFilesToDelete(string dir)
    {
        var files1 = Directory.GetFiles(dir, @"*.qrz");
        var aifm = Directory.GetFiles(dir, @"*.aifm");
        var aifs = Directory.GetFiles(dir, @"*.aifs");
        var aifmaifs = aifm.Concat(aifs).ToArray();
        var filteraif = aifmaifs.Where(aiffile =>
        {
            var path = Path.GetDirectoryName(aiffile);
            var name = Path.GetFileNameWithoutExtension(aiffile);
            // Strips only the last extension, so "d/top.aifm" and "d/top.aifs" both match
            // "d/top.qrz". The .qrz must sit in the same folder.
            return File.Exists(Path.Combine(path, name) + ".qrz");
        }).ToArray();
        var subs = Directory.GetDirectories(dir);
        // Results list this folder's matches first, .aifm before .aifs, then each subfolder's
        // matches in turn.
        return filteraif.Concat(subs.Select(aifFilesToDelete).SelectMany(x => x))
             .ToArray();
    }

    /* Call this function to remove all those '.aifs' and '.aifm' files in
      'inFile' and in all its subdirectories, for which a '.qrz' file with
      the same name also exists. */
    public static void RemoveAIF(string inFile, bool interactive)
    {
        // A path to a file, or to nothing, only prints the message, with no trailing newline.
        if (Directory.Exists(inFile))
        {
            var files = aifFilesToDelete(inFile);
            if (interactive)
            {
                Console.Out.Write("found the following removable aif files:\n");
                foreach (var file in files)
                    Console.Out.Write($"\t{file}\n");
                Console.Out.Write("type \"y\" to remove these files:");
                // Read takes one character, so any answer starting with lowercase "y" confirms,
                // including "yes". "Y", an empty line or end of input (-1) deletes nothing.
                var answer = Console.In.Read();
                if (answer == 0x79) // 'y'
                {
                    foreach (var file in files)
                        File.Delete(file);
                    Console.Out.Write("\nfiles removed\n");
                }
            }
            else
                foreach (var file in files)
                    File.Delete(file);
        }
        else
            Console.Out.Write($"{inFile} is not a directory");
    }
}
