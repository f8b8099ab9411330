/*
 * Singleton that stores PlayerStatisticData as XML under Application.persistentDataPath. Data
 * loads lazily on first access. When no file exists, Load first writes one with defaults and then
 * reads it back. Changes persist only when Save is called, which overwrites the file with the
 * current data.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class PlayerStatistic {

    #region Fields

    private static readonly string FILE_NAME = "PlayerStatistic.txt";

    private PlayerStatisticData _data;

    #endregion Fields


    #region Properties

    public static PlayerStatistic Instance {
        get;
        private set;
    }

    public PlayerStatisticData Data {
        get {
            if (_data == null) {
                // Load replaces _data, so the first read of Data on a fresh install creates the
                // file.
                Load();
            }
            return _data;
        }
    }

    #endregion Properties


    #region Constructor

    static PlayerStatistic () {
        Instance = new PlayerStatistic();
    }

    #endregion Constructor


    #region Methods

    public string GetFilePath () {
        return Path.Combine(Application.persistentDataPath, FILE_NAME);
    }

    public void Load (Action callback = null) {
        XmlSerializer serializer = new XmlSerializer(typeof(PlayerStatisticData));
        string path = GetFilePath();
        // Writing defaults first means the open below always finds a file.
        if (File.Exists(path) == false) {
            _data = new PlayerStatisticData();
            Save();
        }

        PlayerStatisticData loadedData;
        // Deserialize sits inside try so the file is closed even when the XML is invalid. The
        // exception still propagates, and _data is left as it was, since the assignment comes
        // after.
        FileStream file = new FileStream(path, FileMode.Open);
        try {
            loadedData = serializer.Deserialize(file) as PlayerStatisticData;
        }
        finally {
            file.Close();
        }
        _data = loadedData;

        if (callback != null) {
            callback();
        }
    }

    public void Save () {
        XmlSerializer serializer = new XmlSerializer(typeof(PlayerStatisticData));
        string path = GetFilePath();
        TextWriter textWriter = new StreamWriter(path);
        // StreamWriter(path) replaces any existing file content.
        serializer.Serialize(textWriter, _data);
        textWriter.Close();
    }

    #endregion Methods
}
