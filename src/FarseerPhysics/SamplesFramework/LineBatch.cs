/*
 * Collects line segments as vertex pairs and sends them to the device in one draw call through a
 * BasicEffect that uses the vertex colours. Begin sets the matrices and clears the list, DrawLine
 * adds two vertices a line, and End draws; only Begin empties the list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Draws coloured lines between Begin and End under the given projection and view.
    /// </summary>
    public class LineBatch
    {
        private GraphicsDevice FDevice;
        private BasicEffect FEffect;
        private List<VertexPositionColor> FVertices = new List<VertexPositionColor>();

        public LineBatch(GraphicsDevice device)
        {
            FDevice = device;
            FEffect = new BasicEffect(device);
            FEffect.VertexColorEnabled = true;
        }

        public void Begin(Matrix projection, Matrix view)
        {
            FEffect.Projection = projection;
            FEffect.View = view;
            FVertices.Clear();
        }

        public void DrawLine(Vector2 start, Vector2 end, Color color)
        {
            FVertices.Add(new VertexPositionColor(new Vector3(start, 0), color));
            FVertices.Add(new VertexPositionColor(new Vector3(end, 0), color));
        }

        public void End()
        {
            // With no lines the device is not called at all.
            if (FVertices.Count == 0)
            {
                return;
            }
            FEffect.CurrentTechnique.Passes[0].Apply();
            // Two vertices a line, so 6 vertices give a count of 3 lines.
            FDevice.DrawUserPrimitives(PrimitiveType.LineList, FVertices.ToArray(), 0, FVertices.Count / 2);
        }
    }
}
