/*
 * Sets up Firebase Analytics once dependencies check out, then forwards game events to it and
 * echoes each to the Unity log. Start checks dependencies and, if needed, fixes them
 * asynchronously before initializing; initialization turns collection on, sets user properties
 * and, when logSceneName is set, polls the active scene name every 0.1 seconds so each scene
 * change logs one Scene event. The Send methods log events directly and do not consult
 * dependencyStatus.
 */
using System;
using System.Threading.Tasks;
using Firebase;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FirebaseDataController : MonoBehaviour {
    private string currentSceneName;
    public bool logSceneName = true;

    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    private void Start () {
        dependencyStatus = FirebaseApp.CheckDependencies();
        if (dependencyStatus != DependencyStatus.Available) {
            // The continuation runs on the main thread's context, where InvokeRepeating may be
            // called.
            FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
                dependencyStatus = FirebaseApp.CheckDependencies();
                if (dependencyStatus == DependencyStatus.Available) {
                    InitializeFirebase();
                } else {
                    Debug.LogError("Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        } else {
            InitializeFirebase();
        }
    }

    void InitializeFirebase () {
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        FirebaseAnalytics.SetUserProperty (FirebaseAnalytics.UserPropertySignUpMethod, "Google");
        // The user id is built from the local clock at initialization, so it differs on each
        // launch.
        FirebaseAnalytics.SetUserId("User - " + DateTime.Now.ToString());

        if (logSceneName) {
            InvokeRepeating ("CheckCurrentSceneName", 0.0f, 0.1f);
        }
    }

    void CheckCurrentSceneName () {
        // Comparing against the last seen name sends an event only on change; the first poll
        // always fires because currentSceneName starts null.
        if (SceneManager.GetActiveScene().name != currentSceneName) {
            currentSceneName = SceneManager.GetActiveScene().name;
            SendStringData("Scene", "Scene name", currentSceneName);
        }
    }

    void OnDestroy () {
    }

    public void SendData (string eventName) {
        FirebaseAnalytics.LogEvent(eventName);
        Debug.Log("SendData: " + eventName);
    }

    public void SendStringData (string eventName, string eventDescription, string value) {
        // The typed Send overloads differ only in value type; each attaches one named parameter to
        // the event.
        FirebaseAnalytics.LogEvent(eventName, eventDescription, value);
        Debug.Log("SendStringData: " + eventName + " - " + eventDescription + " - " + value);
    }

    public void SendFloatData (string eventName, string eventDescription, float value) {
        FirebaseAnalytics.LogEvent(eventName, eventDescription, value);
        Debug.Log("SendFloatData: " + eventName + " - " + eventDescription + " - " + value);
    }

    public void SendIntegerData (string eventName, string eventDescription, int value) {
        FirebaseAnalytics.LogEvent(eventName, eventDescription, value);
        Debug.Log("SendIntegerData: " + eventName + " - " + eventDescription + " - " + value);
    }

    public void SendMultipleData (string eventName, Parameter[] parameters) {
        FirebaseAnalytics.LogEvent(eventName, parameters);
        Debug.Log("SendMultipleData: " + eventName + " - " + string.Join<Parameter>(", ", parameters));
    } 

}
