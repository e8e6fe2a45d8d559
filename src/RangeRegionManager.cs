/*
 * Region lookup for tutorials: collects the TutorialRegion components found on direct children at
 * Awake and reports which one spans a given x.
 */
using System.Collections.Generic;
using UnityEngine;

// handles the regions or rectangles between gameobjects with a TutorialRegion script and give position info on them
public class RangeRegionManager : MonoBehaviour
{
    private List<TutorialRegion> _regions;

    void Awake()
    {
        _regions = new List<TutorialRegion>();
        // Iterating a Transform visits direct children only, in hierarchy order.
        foreach (Transform child in transform)
        {
            TutorialRegion region = child.GetComponent<TutorialRegion>();
            if (region)
            {
                _regions.Add(region);
            }
        }
    }

    public TutorialRegion RangeRegionForPosition(Vector3 pos)
    {
        for (int i = 0; i < _regions.Count; i++)
        {
            TutorialRegion region = _regions[i];
            Vector3 regionPos = region.transform.position;
            // Only x is tested, against an open interval: a region at x=10 with width 5 matches 10
            // < x < 15. Where regions overlap, the first in child order wins.
            if (pos.x > regionPos.x && pos.x < regionPos.x + region._width)
            {
                return region;
            }
        }
        return null;
    }
}
