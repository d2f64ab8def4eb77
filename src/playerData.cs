using System;


/// <summary>
/// Used as an intermediate class to edit/upload from PersistentFunctions.cs (persistentDataScript.cs) to the SaveSystem.cs. 
/// </summary>
[Serializable]
public class PlayerData
{
    public bool isLeftHanded;
    public int[] highScores;

    /// <summary>
    /// Copies values into a new array so the saved object does not share the live table.
    /// </summary>
    public PlayerData(persistentDataScript data)
    {
        isLeftHanded = data.isLeftHanded;
        highScores = new int[data.highScores.Length];

        for (int i = 0; i < data.highScores.Length; i++)
        {
            highScores[i] = data.highScores[i];
        }
    }
}
