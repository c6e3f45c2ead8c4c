/*
 * Called by JsonAssetWrapper once its answer has been read.
 */
namespace Fenremex.Core.Network
{
	public delegate void JsonResponse(JsonAssetWrapper wrapper);
}
