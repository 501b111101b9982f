/*
 * Holds the game's persisted settings, three players' name pairs, version, screen size and
 * installed mods as public serializable fields, with no behaviour of its own.
 */
using System;
using UnityEngine;

using System.Collections.Generic;

[Serializable]
public class SavePrefs
{
    public int ConfigLang;
    public bool ConfigTutorial;

    public bool ConfigLights;

    public bool ConfigSound;
    public bool ConfigSoundBSO;
    public bool ConfigSoundEffects;
    public bool ConfigSmiles;

    public int ConfigVolumeSound;
    public int ConfigVolumeEffects;

    public string P0Name;
    public string P0CName;

    public string P1Name;
    public string P1CName;
    
    public string P2Name;
    public string P2CName;
    
    /// <summary>
    /// Only Version has an initializer; a newly constructed instance leaves InstalledMods null
    /// until assigned.
    /// </summary>
    public string Version = string.Empty;
    
    public int AndroidScreenWidth;
    public int AndroidScreenHeight;

    public List<Mod> InstalledMods;
}
