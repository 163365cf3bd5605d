/*
 * Shows a quit confirmation while this component is enabled and turns off the listed colliders
 * meanwhile. Yes quits the application. No puts each collider back to the enabled state it had
 * before, hides the window and disables the component, which also unhooks both button handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class application_quit : MonoBehaviour {

    [SerializeField]
    private GameObject confirmationWindow;

    [SerializeField]
    private button yesButton;

    [SerializeField]
    private button noButton;

    [SerializeField]
    private List<Collider2D> whatToDisable;

    private Dictionary<Collider2D, bool> statuses;

    void OnEnable() {
        confirmationWindow.SetActive(true);
        yesButton.ButtonPressed += OnYes;
        noButton.ButtonPressed += OnNo;
        // The saved states are rebuilt on every enable, so No restores the colliders as they were
        // just before this window last opened.
        statuses = new Dictionary<Collider2D, bool>();
        foreach (Collider2D collider in whatToDisable) {
            statuses[collider] = collider.enabled;
            collider.enabled = false;
        }
    }

    void OnDisable() {
        yesButton.ButtonPressed -= OnYes;
        noButton.ButtonPressed -= OnNo;
    }

    private void OnYes(object sender, EventArgs args) {
        Application.Quit();
    }

    private void OnNo(object sender, EventArgs args) {
        foreach (Collider2D collider in whatToDisable) {
            collider.enabled = statuses[collider];
        }
        confirmationWindow.SetActive(false);
        this.enabled = false;
    }

}
