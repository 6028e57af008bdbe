// A stand-in for the Unity engine: Application, Debug, the Java bridge of a device, and Output,
// the one sink through which the engine writes its lines (scene, sound, url, quit, logs, java).
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Every line the engine writes goes through Write; the host prints them, a test may
    /// replace Write to collect them (e.g. <c>Output.Write = lines.Add</c>).</summary>
    public static class Output
    {
        public static Action<string> Write = Console.WriteLine;
    }

    public static class Debug
    {
        public static void Log(object message) => Output.Write("log " + message);
        public static void LogWarning(object message) => Output.Write("warning " + message);
        public static void LogError(object message) => Output.Write("error " + message);
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        English = 10
    }

    public static class Application
    {
        /// <summary>This machine: a Linux player, the game's identifier, English.</summary>
        public static RuntimePlatform platform { get; } = RuntimePlatform.LinuxPlayer;
        public static string identifier { get; } = "com.childrens.toy.dentist";
        public static SystemLanguage systemLanguage { get; } = SystemLanguage.English;

        public static void OpenURL(string url) => Output.Write("url " + url);
        public static void Quit() => Output.Write("quit");
    }

    /// <summary>A Java object on a device: each call writes a line naming the class, the method and the
    /// arguments ("java new CLASS(ARGS)", "java class CLASS", "java CLASS.METHOD(ARGS)", "java CLASS.FIELD",
    /// "java proxy INTERFACE"); what would come back from Java is the default value.</summary>
    public class AndroidJavaObject
    {
        internal readonly string m_Class;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_Class = className;
            Write("new " + className, args ?? new object[] { null });
        }

        internal AndroidJavaObject(string className, bool silent) { m_Class = className; }

        /// <summary>"java WHAT(ARG, ...)", or "java WHAT" without arguments list when args is null.</summary>
        internal static void Write(string what, object[] args) =>
            Output.Write("java " + what + (args == null ? "" : "(" + string.Join(", ", args.Select(Arg)) + ")"));

        static string Arg(object a) => a switch
        {
            null => "null",
            AndroidJavaObject o => o.m_Class,
            AndroidJavaProxy p => p.javaInterface,
            bool b => b ? "true" : "false",
            _ => Convert.ToString(a, CultureInfo.InvariantCulture)
        };

        public void Call(string methodName, params object[] args) => Write(m_Class + "." + methodName, args ?? new object[] { null });
        public T GetStatic<T>(string fieldName) { Write(m_Class + "." + fieldName, null); return default; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { Write("class " + className, null); }
    }

    /// <summary>A C# object that Java would call back through the named Java interface.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
            AndroidJavaObject.Write("proxy " + javaInterface, null);
        }
    }
}
