/// <summary>
/// The maker's namespace xc; the game imports it and uses none of its types.
/// </summary>
namespace xc
{
}
