// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics): nothing is sent anywhere. The
// dependencies are available, and each logged event is kept with its name and parameters in
// FirebaseAnalytics.loggedEvents.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase
{
    /// <summary>
    /// Always Available here, while Firebase checks what the device provides and can answer with
    /// any of the other statuses.
    /// </summary>
    public enum DependencyStatus { Available, UnavailableDisabled, UnavailableInvalid, UnavailableMissing, UnavailablePermission, UnavailableUpdaterequired, UnavailableUpdating, UnavailableOther }

    public static class FirebaseApp
    {
        public static DependencyStatus CheckDependencies() { return DependencyStatus.Available; }

        /// <summary>
        /// Finishes at once without doing anything, while Firebase tries to install or update what
        /// is missing.
        /// </summary>
        public static Task FixDependenciesAsync() { return Task.CompletedTask; }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string name;
        public object value;

        public Parameter(string name, string value) { this.name = name; this.value = value; }
        public Parameter(string name, long value) { this.name = name; this.value = value; }
        public Parameter(string name, double value) { this.name = name; this.value = value; }

        public override string ToString() { return name + "=" + value; }
    }

    public static class FirebaseAnalytics
    {
        public const string UserPropertySignUpMethod = "sign_up_method";

        /// <summary>Every event logged, each with its parameters, in order.</summary>
        public static readonly List<(string name, Parameter[] parameters)> loggedEvents = new List<(string, Parameter[])>();

        public static void SetAnalyticsCollectionEnabled(bool enabled) { }
        public static void SetUserProperty(string name, string property) { }
        public static void SetUserId(string id) { }

        public static void LogEvent(string name) { loggedEvents.Add((name, new Parameter[0])); }
        public static void LogEvent(string name, string parameterName, string parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, string parameterName, double parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, string parameterName, long parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, params Parameter[] parameters) { loggedEvents.Add((name, parameters)); }
    }
}
