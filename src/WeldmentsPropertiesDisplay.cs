/*
 * Property displays for the properties panel. AreaProperty and DiameterProperty read circle
 * geometry from design curves and format it in the active window's units, and DiameterProperty can
 * also rebuild the circle with a new radius. The other classes read and write text attributes on
 * the Master of a face or body: "coupe" is used by both JunctionProperty and JunctionListProperty,
 * alongside "profil", "facetoconnect" and "rotate". GetValue returns null for objects of the wrong
 * kind, and the face-based classes also return null for faces that are not planar. SetValue stores
 * any non-empty string and then shows it in a message box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{                  
    class AreaProperty : ReadOnlyPropertyDisplay
    {
        public AreaProperty()
            : base("Geometry", "Area")
        { }

        public override string GetValue(IDocObject obj)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            IDesignCurve curve = obj as IDesignCurve;
            if (curve != null)
            {
                // GetGeometry<Circle> yields null for a non-circular curve, which ends in the null
                // return below.
                Circle circle = curve.Shape.GetGeometry<Circle>();
                if (circle != null)
                {
                    // For example, radius 0.01 gives π × 0.0001 ≈ 0.000314.
                    double area = Math.PI * (circle.Radius * circle.Radius);
                    // Window.ActiveWindow is used without a null check, so an active window is
                    // assumed.
                    return Window.ActiveWindow.Units.Area.Format(area);
                }
            }
            return null;
        }
    }

    class DiameterProperty : SimplePropertyDisplay
    {
        public DiameterProperty()
            : base("Geometry", "Diameter")
        { }

        public override ICollection<string> AllowableValues
        {
            // A new array is built on each call, and the entries are parsed by SetValue in the
            // window's length units.
            get { return new string[] { "10", "20", "30", "40", "50" }; }
        }

        public override string GetValue(IDocObject obj)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            IDesignCurve curve = obj as IDesignCurve;
            if (curve != null)
            {
                Circle circle = curve.Shape.GetGeometry<Circle>();
                if (circle != null)
                {
                    // For example, radius 0.005 is shown as a diameter of 0.01.
                    double diameter = 2 * circle.Radius;
                    return Window.ActiveWindow.Units.Length.Format(diameter);
                }
            }
            return null;
        }

        public override bool SetValue(IDocObject obj, string value)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(value));

            double diameter;
            // Text that cannot be parsed in the current length units is rejected, and the curve
            // stays unchanged.
            if (!Window.ActiveWindow.Units.Length.TryParse(value, out diameter))
                return false;
            // Zero or negative diameters, judged with the modeler's length tolerance, are
            // rejected.
            if (!Accuracy.LengthIsPositive(diameter))
                return false;

            // These casts assume a curve with circular geometry and throw for anything else.
            IDesignCurve curve = (IDesignCurve)obj;

            Circle circle = (Circle)curve.Shape.Geometry;
            double radius = diameter / 2;
            // The new circle keeps the old frame, so centre and orientation stay the same. For
            // example, a diameter of 0.03 gives a circle of radius 0.015.
            curve.Shape = CurveSegment.Create(Circle.Create(circle.Frame, radius));

            return true;
        }
    }

    class JunctionProperty : SimplePropertyDisplay
    {
        public JunctionProperty()
            : base("Junction", "Diameter")
        { }

        public override ICollection<string> AllowableValues
        {
            get 
            { 
                // These values differ from JunctionListProperty's list, although both classes
                // write the same "coupe" attribute.
                return new string[] { "Biseau", "DroiteLong","DroiteCourt" }; }
        }

        public override string GetValue(IDocObject obj)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            IDesignFace face = obj as IDesignFace;
            if (face != null)
            {
                // Faces that are not planar get null, so they show no value.
                Plane plane = face.Shape.GetGeometry<Plane>();
                if (plane != null)
                {
                    string attribute = "";
                    // Both branches return the out value, so a missing attribute shows whatever
                    // TryGetTextAttribute leaves in attribute.
                    if(!face.Master.TryGetTextAttribute("coupe", out attribute))
                    {
                        return attribute;
                    }
                    return attribute;
                }
            }
            return null;
        }

        public override bool SetValue(IDocObject obj, string value)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(value));

            IDesignFace face = (IDesignFace)obj;
            // The value is stored on the Master whether or not it appears in AllowableValues.
            face.Master.SetTextAttribute("coupe", value);
            // Each successful set is echoed to the user in a message box.
            MessageBox.Show(value);

            return true;
        }
    }
    
    class ProfilProperty : SimplePropertyDisplay
    {
        public ProfilProperty()
            : base("Junction", "Profil")
        { }

        // "Square", "Rectangle", "HEA"
        public override ICollection<string> AllowableValues
        {
            get
            {
                return new string[] { "Square", "Rectangle", "HEA" } ;
            }
        }

        public override string GetValue(IDocObject obj)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            IDesignFace face = obj as IDesignFace;
            if (face != null)
            {
                Plane plane = face.Shape.GetGeometry<Plane>();
                if (plane != null)
                {
                    string attribute = "";
                    // The same read pattern as JunctionProperty, applied to the "profil"
                    // attribute.
                    if(!face.Master.TryGetTextAttribute("profil", out attribute))
                    {
                        return attribute;
                    }
                    return attribute;
                }
            }
            return null;
        }

        public override bool SetValue(IDocObject obj, string value)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(value));

            IDesignFace face = (IDesignFace)obj;
            // Overwrites any earlier "profil" value on the Master.
            face.Master.SetTextAttribute("profil", value);
            MessageBox.Show(value);

            return true;
        }
    }

    class ProfilRotateProperty : SimplePropertyDisplay
    {
        public ProfilRotateProperty()
            : base("Profil", "Rotate")
        { }

        public override ICollection<string> AllowableValues
        {
            get 
            {
                return new string[] { "True", "False" }; }
        }

        public override string GetValue(IDocObject obj)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            // Works on bodies rather than faces, with no geometry check, so any design body gets a
            // value.
            IDesignBody body = obj as IDesignBody;
            if (body != null) {
                string teststring = "";
                if (body.Master.TryGetTextAttribute("rotate", out teststring))
                {
                    return teststring;
                }
                // Returned when the attribute is absent, so the result matches the face-based
                // readers.
                return teststring;
            }
            return null;
        }

        public override bool SetValue(IDocObject obj, string value)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(value));

            IDesignBody body = (IDesignBody)obj;
            // "True" or "False" is stored as text, not as a boolean.
            body.Master.SetTextAttribute("rotate", value);
            MessageBox.Show(value);

            return true;
        }
    }

    class JunctionListProperty : SimplePropertyDisplay
    {
        public JunctionListProperty()
            : base("Junction", "Type")
        { }

        // "Biseau", "DroitLong", "DroitCourt", "null"
        public override ICollection<string> AllowableValues
        {
            get
            {
                // "null" here is a four-letter string written as text, not a null reference.
                return new string[] { "Biseau", "DroitLong", "DroitCourt", "null" };
            }
        }

        public override string GetValue(IDocObject obj)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            IDesignFace face = obj as IDesignFace;
            if (face != null)
            {
                Plane plane = face.Shape.GetGeometry<Plane>();
                if (plane != null)
                {
                    string attribute = "";
                    if(!face.Master.TryGetTextAttribute("coupe", out attribute))
                    {
                        return attribute;
                    }
                    return attribute;
                }
            }
            return null;
        }

        public override bool SetValue(IDocObject obj, string value)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(value));

            IDesignFace face = (IDesignFace)obj;
            // Writes the same "coupe" attribute as JunctionProperty, so the two displays share one
            // value.
            face.Master.SetTextAttribute("coupe", value);
            MessageBox.Show(value);

            return true;
        }
    }
    
    class JunctionFaceToconnectProperty : SimplePropertyDisplay
    {
        public JunctionFaceToconnectProperty()
            : base("Junction", "FaceToConnect")
        { }

        public override ICollection<string> AllowableValues
        {
            get
            {
                // Options are offered as the text values "oui" and "non", which are stored
                // unchanged.
                return new string[] { "oui", "non" };
            }
        }

        public override string GetValue(IDocObject obj)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            IDesignFace face = obj as IDesignFace;
            if (face != null)
            {
                Plane plane = face.Shape.GetGeometry<Plane>();
                if (plane != null)
                {
                    string attribute = "";
                    // Reads "facetoconnect", which is a different attribute from the "ref" one
                    // written by AddJunctionRefFaceCapsule.
                    if(!face.Master.TryGetTextAttribute("facetoconnect", out attribute))
                    {
                        return attribute;
                    }
                    return attribute;
                }
            }
            return null;
        }

        public override bool SetValue(IDocObject obj, string value)
        {
            System.Diagnostics.Debug.Assert(obj != null);
            System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(value));

            IDesignFace face = (IDesignFace)obj;
            // The value is stored on the face's Master and then echoed in a message box.
            face.Master.SetTextAttribute("facetoconnect", value);
            MessageBox.Show(value);

            return true;
        }
    }
}
