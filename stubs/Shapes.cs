// A stand-in for the Small Basic library's Shapes, with only what src/Program.cs uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Microsoft.SmallBasic.Library
{
    public static class Shapes
    {
        private static readonly List<Shape> shapes = new List<Shape>();

        // Each shape is added at (0, 0).
        public static Primitive AddRectangle(Primitive width, Primitive height)
        {
            return Add("Rectangle", new Shape { Width = (double)width, Height = (double)height, Color = GraphicsWindow.Brush });
        }

        /// <summary>
        /// Adds the picture at its own size. A path that does not exist here, such as one on its
        /// author's machine, is looked for by its file name in the program's folder.
        /// </summary>
        public static Primitive AddImage(Primitive path)
        {
            string file = path.ToString();
            if (!File.Exists(file))
            {
                file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.Substring(file.LastIndexOfAny(new[] { '\\', '/' }) + 1));
            }
            Image image = Image.FromFile(file);
            return Add("Image", new Shape { Width = image.Width, Height = image.Height, Image = image });
        }

        public static void Move(Primitive name, Primitive x, Primitive y)
        {
            Shape shape = Find(name);
            shape.Left = (double)x;
            shape.Top = (double)y;
            GraphicsWindow.Window.Invalidate();
        }

        public static Primitive GetLeft(Primitive name)
        {
            return Find(name).Left;
        }

        public static Primitive GetTop(Primitive name)
        {
            return Find(name).Top;
        }

        // Zoom and Rotate turn and scale the drawing about the shape's centre, and leave its left
        // and top as they were.
        public static void Zoom(Primitive name, Primitive scaleX, Primitive scaleY)
        {
            Shape shape = Find(name);
            shape.ScaleX = (double)scaleX;
            shape.ScaleY = (double)scaleY;
            GraphicsWindow.Window.Invalidate();
        }

        public static void Rotate(Primitive name, Primitive angle)
        {
            Find(name).Angle = (double)angle;
            GraphicsWindow.Window.Invalidate();
        }

        internal static void Draw(Graphics graphics)
        {
            foreach (Shape shape in shapes)
            {
                graphics.ResetTransform();
                graphics.TranslateTransform((float)(shape.Left + shape.Width / 2), (float)(shape.Top + shape.Height / 2));
                graphics.RotateTransform((float)shape.Angle);
                graphics.ScaleTransform((float)shape.ScaleX, (float)shape.ScaleY);
                RectangleF bounds = new RectangleF((float)(-shape.Width / 2), (float)(-shape.Height / 2), (float)shape.Width, (float)shape.Height);
                if (shape.Image != null)
                {
                    graphics.DrawImage(shape.Image, bounds);
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(shape.Color))
                    {
                        graphics.FillRectangle(brush, bounds);
                    }
                }
            }
        }

        private static Primitive Add(string kind, Shape shape)
        {
            shape.Name = kind + (shapes.Count + 1);
            shapes.Add(shape);
            GraphicsWindow.Window.Invalidate();
            return shape.Name;
        }

        private static Shape Find(Primitive name)
        {
            return shapes.Find(shape => shape.Name == name.ToString());
        }

        private sealed class Shape
        {
            public string Name;
            public double Left, Top, Width, Height, Angle, ScaleX = 1d, ScaleY = 1d;
            public Color Color;
            public Image Image;
        }
    }
}
