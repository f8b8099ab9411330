/*
 * Streams level sections from a queue of prefabs. A generate trigger builds the next prefab,
 * inactive, right after the current part. An activate trigger turns on the oldest waiting part,
 * and a deactivate trigger destroys whatever object entered it. Prefabs are used in list order and
 * removed, so each is used once, and generation stops when the list is empty. Init must be called
 * first and builds one part ahead.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelEnvironmentParts : MonoBehaviour
{
    [SerializeField]
    protected Collider2DEvents _onActivateNextPart;
    [SerializeField]
    protected Collider2DEvents _onDeactivatePart;
    [SerializeField]
    protected Collider2DEvents _onGenerateNextPart;

    [SerializeField]
    protected List<LevelEnvironmentPart> _partsPrefabs;
    [SerializeField]
    protected List<LevelEnvironmentPart> _parts;

    /// <summary>
    /// The last placed part, used as the anchor for the next part's position.
    /// </summary>
    protected LevelEnvironmentPart _currentPart;

    public virtual void Init()
    {
        // Parts built but not yet activated, oldest first. Init replaces any serialized contents.
        _parts = new List<LevelEnvironmentPart>();
        // Needs an active LevelEnvironmentPart among the children, or the first InstantiatePart
        // has no anchor and throws.
        _currentPart = GetComponentInChildren<LevelEnvironmentPart>();

        _onActivateNextPart.OnTriggerEnter2DEvent += OnActivateNextPartHandler;
        _onDeactivatePart.OnTriggerEnter2DEvent += OnDeactivatePartHandler;
        _onGenerateNextPart.OnTriggerEnter2DEvent += OnGenerateNextPartHandler;

        InstantiateNextPart();
    }

    protected virtual void InstantiateNextPart()
    {
        if (_partsPrefabs.Count == 0)
            return;

        LevelEnvironmentPart partPrefab = _partsPrefabs[0];
        GameObject partGO = InstantiatePart(partPrefab.gameObject);

        var levelPart = partGO.GetComponent<LevelEnvironmentPart>();

        _parts.Add(levelPart);
        _currentPart = levelPart;

        _partsPrefabs.RemoveAt(0);
    }

    /// <summary>
    /// The new part goes at the current part's x plus its width, with the same y: a part at x 20
    /// that is 15 wide puts the next one at x 35. It stays inactive until an activate trigger.
    /// </summary>
    protected virtual GameObject InstantiatePart(GameObject prefabPartGO)
    {
        Vector2 position = _currentPart.GetPosition();
        position.x += _currentPart.GetWidth();

        GameObject partGO = Instantiate(prefabPartGO);
        partGO.SetActive(false);
        partGO.transform.SetParent(transform, false);
        partGO.transform.position = position;

        return partGO;
    }

    protected virtual void OnActivateNextPartHandler(Collider2D collider)
    {
        // Extra activate triggers with nothing waiting are ignored.
        if (_parts.Count == 0)
            return;

        _parts[0].gameObject.SetActive(true);
        _parts.RemoveAt(0);
    }

    protected virtual void OnDeactivatePartHandler(Collider2D collider)
    {
        // Destroys the entering collider's own object, not a tracked part.
        Destroy(collider.gameObject);
    }

    protected virtual void OnGenerateNextPartHandler(Collider2D collider)
    {
        InstantiateNextPart();
    }

}
