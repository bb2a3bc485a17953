/*
 * Serializable data classes describe game modes, their levels, map pieces and bottles, and
 * GameModes turns the whole tree into JSON and back with Unity's JsonUtility. Nested lists are
 * written and read along with their parents because each element class is marked serializable.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FailString{
    public int ID;
    public string Name;
}

[System.Serializable]
public class ModesDetail{
    public int ID;
    public string NameModes;
    public ModelID ModesID;
    public int Level;
    public int Tries;
    public int HightScore;
    public List<MapInfo> MapInfo;
    public bool isLevel;
}

[System.Serializable]
public class MapInfo{
    public int ID;
    public TypeGround Type;
    public float PositionX;
    public float PositionY;
    public float PositionZ;
    public float RotionX;
    public float RotionY;
    public float RotionZ;
    public float ScaleX;
    public float ScaleY;
    public float ScaleZ;
    public float PotisionBottle;
    public bool IsWinThisLevel;
    public float vector1X;
    public float vector1Y;
    public float vector1Z;
    public float vector2X;
    public float vector2Y;
    public float vector2Z;
    public List<TempBottle> ListTemp;
}

[System.Serializable]
public class GameModes{
    public int ID;
    public List<ModesDetail> Modes;
    public ModelID ModesReal;
    public int IndexBottleReal;
    public int Flip;
    public int CountBottle;
    public List<Bottle> ListBottles;
    
    /// <summary>
    /// JsonUtility matches JSON keys to these public field names exactly, so renaming any field in
    /// these classes stops existing JSON from filling it, and keys absent from the JSON leave
    /// fields at their defaults.
    /// </summary>
    public static GameModes CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<GameModes>(jsonString);
    }

    public static string CreateToJSON(GameModes myObj)
    {
        // This single-argument overload writes compact JSON without pretty-printing.
        return JsonUtility.ToJson (myObj);
    }
}

[System.Serializable]
public class Bottle{
    public int Index;
    public bool IsActive;
}

[System.Serializable]
public class TempBottle{
    public float TempX;
    public float TempY;
    public float TempZ;
    public float RotX;
    public float RotY;
    public float RotZ;
}
