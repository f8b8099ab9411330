/*
 * Per-mission progress record, serialized by XmlSerializer under the root element "Mission".
 */
using System.Xml.Serialization;
using UnityEngine;

[XmlRootAttribute("Mission")]
public class MissionStatisticInfo {

    #region Fields

    public bool IsOpened;

    public float Score;
    public float dynamicScore;
    public float maxScore;

    #endregion
}
