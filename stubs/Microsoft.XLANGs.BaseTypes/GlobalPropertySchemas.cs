// Stand-ins for the global property schema classes that other property schemas reference by type.
namespace BTS
{
    public sealed class bts_system_properties
    {
    }
}

namespace BTF2
{
    public sealed class bts_btf2_properties
    {
    }
}
