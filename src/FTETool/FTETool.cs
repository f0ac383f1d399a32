/// <summary>
/// The maker's tutorial-tool namespace; the game imports it and uses none of its types.
/// </summary>
namespace FTETool
{
}
