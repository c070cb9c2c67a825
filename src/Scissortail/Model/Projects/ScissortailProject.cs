/*
 * Holds one shared project, created on the first use of Instance. It carries the current animation
 * frame with a change event, the output resolution, an animation-mode switch and a library object.
 * The scaling methods convert viewport pixel coordinates into output-frame coordinates by the
 * ratio of Width and Height to the view's size.
 */
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Scissortail.Model.Animation.Animators;
using System;

namespace Scissortail.Model.Projects
{
    public class ScissortailProject
    {
        /// <summary>
        /// Lazy with no mode given is thread-safe, so concurrent first calls still build only one
        /// instance.
        /// </summary>
        private static readonly Lazy<ScissortailProject> lazyInstance = new Lazy<ScissortailProject>(() =>
            {
                return new ScissortailProject();
            });
        public static ScissortailProject Instance => lazyInstance.Value;


        public RhinoView ActiveView => RhinoDoc.ActiveDoc.Views.ActiveView;
        public event EventHandler CurrentFrameChanged;
        private int _currentFrame;
        public int CurrentFrame
        {
            get => _currentFrame;
            set
            {
                // Setting the same frame again raises no event, so listeners hear only of real
                // changes.
                if (_currentFrame != value)
                {
                    _currentFrame = value;
                    OnCurrentFrameChanged();
                }
            }
        }

        protected virtual void OnCurrentFrameChanged()
        {
            CurrentFrameChanged?.Invoke(this, EventArgs.Empty);
        }
        public int Height { get; set; } = 2160;
        public int Width { get; set; } = 3840;
        public bool AnimationModeEnable { get; set; } = true;
        public ScissortailGH.Model.Projects.ScissortailLibrary Library { get; private set; } = new ScissortailGH.Model.Projects.ScissortailLibrary();
        
        /// <summary>
        /// Private, so Instance is the only way to reach the project.
        /// </summary>
        private ScissortailProject()
        {
            
        }

        public Point2d ScaleViewportToAnimation(Point2d point, RhinoView view)
        {
            view ??= ActiveView;
            double x = ScaleViewportToAnimation_Width(point.X, view);
            double y = ScaleViewportToAnimation_Height(point.Y, view);
            return new Point2d(x, y);
        }

        public double ScaleViewportToAnimation_Height(double val, RhinoView view)
        {
            // A null view falls back to the active view; a view 1080 pixels high and Height 2160
            // double each Y value.
            view ??= ActiveView;
            return val * Height / view.Bounds.Height;
        }

        public double ScaleViewportToAnimation_Width(double val, RhinoView view)
        {
            view ??= ActiveView;
            // A Width of 3840 and a view 1920 pixels wide give a factor of 2, so viewport x 960
            // maps to 1920.
            return val * Width / view.Bounds.Width;
        }
        public Point3d ScaleViewportToAnimation(Point3d point, RhinoView view)
        {
            view ??= ActiveView;
            double x = ScaleViewportToAnimation_Width(point.X, view);
            double y = ScaleViewportToAnimation_Height(point.Y, view);
            // Only X and Y are scaled; Z passes through unchanged.
            return new Point3d(x, y, point.Z);
        }
    }
}
