#region Using directives

using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Timers;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

using SpaceClaim.Api.V22.Examples.Properties;


#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// This capsule contains a test command that reads the first two selected faces.
    /// </summary>

    class TouchIntersectCapsule : CommandCapsule
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.TouchIntersect";

        /// <summary>
        /// Constructs the capsule.
        /// </summary>
        public TouchIntersectCapsule() : base(

                    // unique name
                    CommandName,

                    // what appears as text in the Ribbon
                    "touch",

                    // the icon of the command
                   Resources.AnimationToolImage,

                    // a 2-3 line description that appears when you hover over this Ribbon
                    "test si touch"

                    )
        { }

        /// <summary>
        /// Enables the command while a window is open.
        /// </summary>
        /// <param name="command">The <see cref="Command"/> being updated.</param>

        // disable this if a window is closed, else enabled

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = Window.ActiveWindow != null;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            CreateHole();
        }
        /// <summary>
        /// Reads the first two selected objects as faces.
        /// </summary>

        static void CreateHole()
        {
            Window window = Window.ActiveWindow;
            if (window is null)
                return;
            InteractionContext interactionContext = window.ActiveContext;
            ICollection<IDocObject> docs = window.ActiveContext.Selection;

            List<IDocObject> doclist = new List<IDocObject>();
            foreach (IDocObject doc in docs)
            {
                doclist.Add(doc);
            }
            if (doclist.Count < 2)
                return;
            IDesignFace facedesign1 = doclist[0] as IDesignFace;
            IDesignFace facedesign2 = doclist[1] as IDesignFace;
        }
    }
}
