/*
 * Interfaces for building Unity meshes from a Spine skeleton in three ways: one mesh per skeleton;
 * a two-step flow that first derives an instruction from the skeleton and then turns it into mesh
 * and materials, using a list of separator slots; and generation from a range of submesh
 * instructions. Each exposes z spacing, vertex-color premultiplying, normals and tangents
 * settings.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

namespace Spine.Unity.MeshGeneration {
	public interface ISimpleMeshGenerator {
		Mesh GenerateMesh (Skeleton skeleton);
		Mesh LastGeneratedMesh { get;  }
		float Scale { set; }
		float ZSpacing { get; set; }
		bool PremultiplyVertexColors { get; set; }
		bool AddNormals { get; set; }
		bool AddTangents { get; set; }
	}

	public interface ISubmeshedMeshGenerator {
		SubmeshedMeshInstruction GenerateInstruction (Skeleton skeleton);
		MeshAndMaterials GenerateMesh (SubmeshedMeshInstruction wholeMeshInstruction);
		List<Slot> Separators { get; }
		float ZSpacing { get; set; }
		bool PremultiplyVertexColors { get; set; }
		bool AddNormals { get; set; }
		bool AddTangents { get; set; }
    }

    public interface ISubmeshSetMeshGenerator {
		/// <summary>
		/// startSubmesh and endSubmesh pick the range of instructions to use, and scale defaults to
		/// 1.
		/// </summary>
		MeshAndMaterials GenerateMesh (ExposedList<SubmeshInstruction> instructions, int startSubmesh, int endSubmesh, float scale = 1);
		float ZSpacing { get; set; }
		bool PremultiplyVertexColors { get; set; }
		bool AddNormals { get; set; }
		bool AddTangents { get; set; }
	}
}
