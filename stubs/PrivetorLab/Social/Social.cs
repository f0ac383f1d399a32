// Stand-in for the maker's social SDK namespace (PrivetorLab.Social); the game imports it and uses none of its types.
namespace PrivetorLab.Social
{
}
