/*
 * Appends each new name as a line in AllName.txt in the streaming assets folder. A static list
 * skips repeats only within the current run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class SaveAllName {
    static List<string> _allName = new List<string>();

    public static void SaveNameInFile(string name)
    {
        if (!_allName.Contains(name))
        {
            _allName.Add(name);

            // The second argument opens the file in append mode, so lines from earlier runs stay
            // in the file.
            StreamWriter sw = new StreamWriter(Application.streamingAssetsPath + "/AllName.txt", true);
            sw.WriteLine(name);
            sw.Close();
        }
    }
}
