using System.Runtime.CompilerServices;

namespace DeepL.Persistence.Option
{
    class AssemblyInfo { }
}
