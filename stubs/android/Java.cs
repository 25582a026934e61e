// Stand-in for the Java binding types of Mono.Android that the app names.
using System.IO;

namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    public class Object
    {
    }

    public class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString() => value;
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            // Resolves the path at once, unlike Java's File, whose ToString gives the path as it
            // was given.
            AbsolutePath = Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
        public File AbsoluteFile => this;
        public override string ToString() => AbsolutePath;
    }

    public class Console
    {
    }
}

namespace Java.Net
{
    public class URL
    {
    }
}

namespace Java.Util
{
    public class Locale
    {
    }
}

namespace Java.Util.Concurrent.Atomic
{
    public class AtomicBoolean
    {
    }
}
