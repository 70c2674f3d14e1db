/*
 * Counts the symmetric bodies of the document: bodies with the same volume and the same
 * principal moments of inertia are the same part or its mirror image. The sibling
 * WeldmentQtySym(Liste) compares moments about the world axes of copies it leaves in the model;
 * this command compares the principal moments of each body where it stands (they do not depend
 * on its placement), changes nothing, and reports each group and its count in one message.
 * WeldmentQtyCapsule uses the same grouping to write its quantities.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.Api.V22.Examples
{
    class WeldmentQtySymBodyCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.WeldmentQtySymBody";
        public WeldmentQtySymBodyCapsule()
            : base(CommandName, Resources.WeldmentQtySymBodyText, Resources.Identify, Resources.WeldmentQtySymBodyHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = Window.ActiveWindow != null;

        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            WeldmentQtySymBody();
        }

        static void WeldmentQtySymBody()
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;

            Part part = window.Document.MainPart;
            List<List<IDesignBody>> groups = GroupBodies(part.GetDescendants<IDesignBody>(), false);
            if (groups.Count == 0)
            {
                MessageBox.Show("Aucun corps dans le document");
                return;
            }

            StringBuilder report = new StringBuilder();
            foreach (List<IDesignBody> group in groups)
            {
                report.AppendLine(GetName(group[0]) + " : " + group.Count);
            }
            MessageBox.Show(report.ToString());
        }

        #region Grouping

        /// <summary>
        /// Groups the bodies that have the same volume and the same principal moments of inertia
        /// (and, when asked, the same layer), in the order they are met.
        /// </summary>
        /// <param name="bodies">The bodies to group</param>
        /// <param name="sameLayer">True to put bodies of different layers in different groups</param>
        /// <returns>The groups; each holds at least one body</returns>
        internal static List<List<IDesignBody>> GroupBodies(ICollection<IDesignBody> bodies, bool sameLayer)
        {
            List<List<IDesignBody>> groups = new List<List<IDesignBody>>();
            List<double[]> keys = new List<double[]>();
            List<string> layers = new List<string>();

            foreach (IDesignBody body in bodies)
            {
                double[] key = GetKey(body);
                string layer = body.Master.Layer == null ? "" : body.Master.Layer.Name;

                int found = -1;
                for (int i = 0; i < groups.Count && found < 0; i++)
                {
                    if (sameLayer && layers[i] != layer)
                        continue;
                    if (SameKey(keys[i], key))
                        found = i;
                }

                if (found < 0)
                {
                    groups.Add(new List<IDesignBody>());
                    keys.Add(key);
                    layers.Add(layer);
                    found = groups.Count - 1;
                }
                groups[found].Add(body);
            }
            return groups;
        }

        /// <summary>
        /// The volume and the sorted principal moments of inertia of a body.
        /// </summary>
        static double[] GetKey(IDesignBody body)
        {
            Frame axes = body.MassProperties.PrincipleAxes;
            double[] moments = new double[]
            {
                body.MassProperties.GetMoment(Line.Create(axes.Origin, axes.DirX)),
                body.MassProperties.GetMoment(Line.Create(axes.Origin, axes.DirY)),
                body.MassProperties.GetMoment(Line.Create(axes.Origin, axes.DirZ))
            };
            Array.Sort(moments);
            return new double[] { body.Shape.Volume, moments[0], moments[1], moments[2] };
        }

        /// <summary>
        /// Compares two keys with a relative tolerance.
        /// </summary>
        static bool SameKey(double[] a, double[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                double scale = Math.Max(Math.Abs(a[i]), Math.Abs(b[i]));
                if (Math.Abs(a[i] - b[i]) > 1e-6 * scale + 1e-15)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The name shown for a body: its component's part, else the body itself.
        /// </summary>
        static string GetName(IDesignBody body)
        {
            IComponent component = body.GetAncestor<IComponent>();
            return component != null ? component.Content.Master.Name : body.Name;
        }

        #endregion
    }
}
