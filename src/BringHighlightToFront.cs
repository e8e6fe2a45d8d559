/*
 * Watches the Animator's base layer and moves this transform one place later among its siblings
 * when a "Highlighted" or "Pressed" state begins, so it draws above the next sibling.
 */
using UnityEngine;

public class BringHighlightToFront : MonoBehaviour {

    private Animator animator;
    private bool wasHighlighted;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        if (!wasHighlighted)
        {
            if (stateInfo.IsName("Highlighted") || stateInfo.IsName("Pressed"))
            {
                wasHighlighted = true;
                transform.SetSiblingIndex(transform.GetSiblingIndex() + 1);
            }
        }

        // Reset only after both states are left, so one highlight moves the object once, e.g.
        // index 2 to 3.
        if (wasHighlighted && !stateInfo.IsName("Highlighted") && !stateInfo.IsName("Pressed"))
        {
            wasHighlighted = false;
        }
	}
}
