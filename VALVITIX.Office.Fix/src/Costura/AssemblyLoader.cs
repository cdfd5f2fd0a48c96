/*
 * Resolves assemblies the runtime cannot find on its own by loading them from resources embedded
 * in the executing assembly. Attach hooks ResolveAssembly to the current AppDomain's
 * AssemblyResolve event. Each request is handled in this order: names that already failed are
 * rejected, an assembly that is already loaded with the same name and culture is returned, and
 * otherwise an embedded resource is looked up by lowercased name. Resources ending in
 * ".compressed" are deflate-decompressed into memory before loading. Names that fail are kept in
 * nullCache, which nullCacheLock guards.
 */
namespace Costura
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Threading;

    static class AssemblyLoader
    {
        /// <summary>
        /// Guards nullCache, because AssemblyResolve can be raised on several threads at once.
        /// </summary>
        static object nullCacheLock = new object();
        /// <summary>
        /// Holds the full names that could not be resolved from resources. Only the keys matter.
        /// </summary>
        static Dictionary<string, bool> nullCache = new Dictionary<string, bool>();
        /// <summary>
        /// Maps a lowercased assembly name, prefixed with the culture for non-neutral cultures, to
        /// its manifest resource name.
        /// </summary>
        static Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        /// <summary>
        /// Uses the same keys as assemblyNames but for symbol resources. No entries are added to it
        /// in this class.
        /// </summary>
        static Dictionary<string, string> symbolNames = new Dictionary<string, string>();

        static AssemblyLoader()
        {
            // Keys are lowercase because ReadFromEmbeddedResources lowercases the requested name
            // before the lookup.
            assemblyNames.Add("costura", "costura.costura.dll.compressed");
            assemblyNames.Add("interop.microsoft.office.core", "costura.interop.microsoft.office.core.dll.compressed");
            assemblyNames.Add("interop.microsoft.office.interop.word", "costura.interop.microsoft.office.interop.word.dll.compressed");
            assemblyNames.Add("windowsinput", "costura.windowsinput.dll.compressed");
        }

        static string CultureToString(CultureInfo culture)
        {
            // A null culture and the neutral culture both become "", so they compare equal in
            // ReadExistingAssembly.
            if (culture == null) return "";
            return culture.Name;
        }

        static Assembly ReadExistingAssembly(AssemblyName name)
        {
            // Matches only on simple name and culture, ignoring case, so any loaded version
            // satisfies the request.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var assemblyName = assembly.GetName();

                if (string.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase)
                    && string.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }

        static void CopyTo(Stream source, Stream destination)
        {
            var buffer = new byte[81920];
            int read;

            // Copies in 81920-byte chunks until Read returns 0 at the end of the stream.
            while ((read = source.Read(buffer, 0, buffer.Length)) != 0)
                destination.Write(buffer, 0, read);
        }

        static Stream LoadStream(string fullName)
        {
            var thisAssembly = Assembly.GetExecutingAssembly();

            // The suffix decides the format: ".compressed" resources hold deflate data, and any
            // other resource is returned as the raw stream.
            if (fullName.EndsWith(".compressed"))
            {
                using (var compressedStream = thisAssembly.GetManifestResourceStream(fullName))
                using (var deflateStream = new DeflateStream(compressedStream, CompressionMode.Decompress))
                {
                    // Decompresses fully into memory, so the returned stream outlives the disposed
                    // source streams and has a known Length for ReadStream.
                    var decompressedStream = new MemoryStream();
                    CopyTo(deflateStream, decompressedStream);

                    // Rewinds so the caller reads from the start instead of from the end of the
                    // copied data.
                    decompressedStream.Position = 0;

                    return decompressedStream;
                }
            }

            return thisAssembly.GetManifestResourceStream(fullName);
        }

        static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;
            // Returns null for an unknown name, which callers treat as not embedded.
            if (resourceNames.TryGetValue(name, out resourceName))
                return LoadStream(resourceName);

            return null;
        }


        static byte[] ReadStream(Stream stream)
        {
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // For example, WindowsInput with a neutral culture becomes "windowsinput", and the
            // same name with culture "de" becomes "de.windowsinput".
            var assemblyName = requestedAssemblyName.Name.ToLowerInvariant();
            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                assemblyName = requestedAssemblyName.CultureInfo.Name + "." + assemblyName;
            }

            byte[] assemblyData;
            using (var stream = LoadStream(assemblyNames, assemblyName))
            {
                if (stream == null)
                    return null;
                assemblyData = ReadStream(stream);
            }

            // Symbols are optional; when no entry exists, the image is loaded on its own.
            using (var stream = LoadStream(symbolNames, assemblyName))
            {
                if (stream != null)
                {
                    var symbolData = ReadStream(stream);
                    return Assembly.Load(assemblyData, symbolData);
                }
            }

            return Assembly.Load(assemblyData);
        }

        public static Assembly ResolveAssembly(object sender, ResolveEventArgs e)
        {
            lock (nullCacheLock)
            {
                if (nullCache.ContainsKey(e.Name))
                    return null;
            }

            var name = new AssemblyName(e.Name);

            // Returning the loaded assembly keeps a second copy of the same image from being
            // loaded.
            var existingAssembly = ReadExistingAssembly(name);
            if (existingAssembly != null)
            {
                return existingAssembly;
            }

            var assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, name);
            if (assembly == null)
            {
                // Records the failure before the retargetable fallback, so if Assembly.Load raises
                // a nested resolve for this same name, it returns null instead of recursing.
                lock (nullCacheLock)
                    nullCache[e.Name] = true;

                if ((name.Flags & AssemblyNameFlags.Retargetable) != 0)
                {
                    // This is needed to load retargetable assemblies
                    // See https://blogs.msdn.microsoft.com/suzcook/2003/05/29/choosing-a-median-assembly/
                    assembly = Assembly.Load(name);
                }
            }

            return assembly;
        }

        static int isAttached;

        public static void Attach()
        {
            // Exchange sets the flag and returns its old value atomically, so only the first call
            // subscribes the handler.
            if (Interlocked.Exchange(ref isAttached, 1) == 1)
                return;

            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
        }
    }
}
