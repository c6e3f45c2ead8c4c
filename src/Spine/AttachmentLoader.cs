/*
 * Creates region, mesh, bounding-box and path attachments by name within a skin; only region and
 * mesh creation also take a path.
 */
namespace Spine {
    public interface AttachmentLoader {
        RegionAttachment NewRegionAttachment (Skin skin, string name, string path);
        MeshAttachment NewMeshAttachment (Skin skin, string name, string path);
        BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, string name);
        PathAttachment NewPathAttachment (Skin skin, string name);
    }

    public enum AttachmentType {
        Region, Boundingbox, Mesh, Linkedmesh, Path
    }
}
