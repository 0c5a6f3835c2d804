/*
 * Keeps one child mark per enabled target tag of the active level: SearchTargets first destroys
 * children whose name matches no tag, then finds or creates a child named after each enabled tag
 * and hands it that tag.
 */
using UnityEngine;
using System.Linq;

public class GUIRadarTargets : MonoBehaviour {

    [HideInInspector]
    public GUIRadarTargets instance;

    private void Awake() {
        instance = this;
    }

    public void SearchTargets() {
        foreach (Transform tr in transform) {
            if (Level.ActiveLevel.TargetTags.Count(a => a.Name == tr.name) == 0) {
                Destroy(tr.gameObject);
            }
        }

        foreach (TargetTag t in Level.ActiveLevel.TargetTags.Where(a => a.enabled == true)) {
            GameObject child = null;
            bool exists = false;
            foreach (Transform childTr in transform) {
                if (childTr.name == t.Name) {
                    child = childTr.gameObject;
                    exists = true;
                    break;
                }
            }

            if (!exists) {
                // A new mark is named after its tag, so the next call finds it by name instead of
                // creating a second one.
                child = (GameObject)Instantiate(Resources.Load("Aircrafts/Shared/RadarTargetMark"));
                child.name = t.Name;
                child.transform.parent = transform;
                child.GetComponent<GUITargetMark>().SetTargetTag(t);
            }
            else {
                child.GetComponent<GUITargetMark>().SetTargetTag(t);
            }
        }
    }
}
