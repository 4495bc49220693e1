// Stand-in for Unity's Texture, Texture2D (PNG/JPEG through System.Drawing), TextureFormat, Material, Mesh, MeshFilter and CombineInstance.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        internal int w, h;
        public int width => w;
        public int height => h;
    }

    public class Texture2D : Texture
    {
        int[] argb; // 0xAARRGGBB, row 0 at the bottom as in Unity
        bool hasAlpha;

        /// <summary>
        /// mipChain is ignored and only one level is kept, unlike Unity, which allocates mip levels
        /// when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            w = width; h = height;
            argb = new int[width * height];
            hasAlpha = textureFormat != TextureFormat.RGB24;
        }

        // The screen is blank here: the read area becomes opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x >= 0 && destX + x < w && destY + y >= 0 && destY + y < h)
                        argb[(destY + y) * w + destX + x] = unchecked((int)0xFF000000);
        }

        /// <summary>
        /// Does nothing because the pixels stay in argb, which EncodeToPNG reads directly; Unity
        /// uploads them to the GPU here.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            using (var bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            {
                BitmapData bits = bmp.LockBits(new System.Drawing.Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < h; y++)
                    Marshal.Copy(argb, (h - 1 - y) * w, bits.Scan0 + y * bits.Stride, w);
                bmp.UnlockBits(bits);
                using (var ms = new MemoryStream())
                {
                    if (hasAlpha) bmp.Save(ms, ImageFormat.Png);
                    else using (var rgb = bmp.Clone(new System.Drawing.Rectangle(0, 0, w, h), PixelFormat.Format24bppRgb)) rgb.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }

        // PNG or JPEG bytes replace the texture (size included); false when they are not an image.
        public bool LoadImage(byte[] data)
        {
            try
            {
                using (var bmp = new Bitmap(new MemoryStream(data)))
                {
                    w = bmp.Width; h = bmp.Height;
                    argb = new int[w * h];
                    BitmapData bits = bmp.LockBits(new System.Drawing.Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                    for (int y = 0; y < h; y++)
                        Marshal.Copy(bits.Scan0 + y * bits.Stride, argb, (h - 1 - y) * w, w);
                    bmp.UnlockBits(bits);
                    return true;
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];

        // Joins the meshes, each one's vertices moved by its transform matrix; null meshes are skipped.
        public void CombineMeshes(CombineInstance[] combine)
        {
            var verts = new List<Vector3>();
            var tris = new List<int>();
            foreach (CombineInstance c in combine)
            {
                if (c.mesh == null) continue;
                int first = verts.Count;
                foreach (Vector3 v in c.mesh.vertices) verts.Add(c.transform.MultiplyPoint3x4(v));
                foreach (int t in c.mesh.triangles) tris.Add(first + t);
            }
            vertices = verts.ToArray();
            triangles = tris.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        Mesh meshValue;

        // Made on first use when none is set, as Unity does.
        public Mesh mesh
        {
            // mesh and sharedMesh share one object here, unlike Unity, where the first read of
            // mesh gives a copy of the shared mesh.
            get => meshValue ?? (meshValue = new Mesh());
            set => meshValue = value;
        }

        public Mesh sharedMesh
        {
            get => meshValue;
            set => meshValue = value;
        }
    }
}
