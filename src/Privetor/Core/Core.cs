/// <summary>
/// The maker's core namespace; the game imports it and uses none of its types.
/// </summary>
namespace Privetor.Core
{
}
