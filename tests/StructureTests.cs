/*
 * Drives the add-in's weldment commands through the test host and checks what they leave in the
 * document: components, layers, custom properties, names and the host scripts they issue. Helpers
 * build each scene. ThreeTubes opens a window and inserts square tubes through the insert
 * command's combo box, while Loose, Plate and RoundTube put bodies straight into the main part. A
 * command runs through Run, which returns its messages, or inside NewScripts, which returns the
 * script commands it adds; Answering replies to modal dialogs from a timer while a command runs.
 * Every test starts from a new window, and the add-in setting one test changes is switched back in
 * a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.Host;
using Xunit;
using Forms = System.Windows.Forms;

namespace Weldments.Tests
{
    /// <summary>Assembly structure, classification and naming, quantities (families F12, F13, F14).</summary>
    public class StructureTests
    {
        #region Helpers

        /// <summary>
        /// Every command name is this prefix plus the short name the tests use.
        /// </summary>
        const string Prefix = "Weldments_v25r1.";

        /// <summary>Inserts a profile of the given size along each line, as the user does with the insert command.</summary>
        static void Insert(string validate, string typeCombo, string size, params DesignCurve[] lines)
        {
            // The current size is saved and put back after the insert, so later inserts see the
            // combo box as it was.
            string old = Command.GetCommand(Prefix + typeCombo).Text;
            Host.Select(lines);
            Host.Set(Prefix + typeCombo, size);
            Host.Execute(Prefix + validate);
            Host.Set(Prefix + typeCombo, old);
        }

        /// <summary>A new document with two equal 40x40x3 square tubes of 1 m (along X, then along Y) and one of 0.5 m.</summary>
        static void ThreeTubes()
        {
            Host.NewWindow();
            // The tubes are 1 m along X from the origin, 1 m along Y from (2, 0, 0), and 0.5 m
            // along X from (0, 2, 0). Components 0 and 1 are therefore equal, and component 2
            // differs only in length.
            Insert("InsertSquareDrawValidate", "InsertSquareDrawType", "40x40x3",
                Host.Line(0, 0, 0, 1, 0, 0), Host.Line(2, 0, 0, 2, 1, 0), Host.Line(0, 2, 0, 0.5, 2, 0));
        }

        /// <summary>The component is an instance of the first tube's part standing where the second tube stood: along Y from (2, 0, 0).</summary>
        static void AssertStandsForTheSecondTube(IComponent instance)
        {
            // This passes only if the command reused the first tube's part. The box centre (2,
            // 0.5) is the midpoint of the second tube's line from (2, 0, 0) to (2, 1, 0), checked
            // to six decimals.
            Assert.Same(Host.Components[0].Template, instance.Template);
            Box box = instance.GetDescendants<IDesignBody>().First().Shape.GetBoundingBox(Matrix.Identity);
            Assert.Equal(2, box.Center.X, 6);
            Assert.Equal(0.5, box.Center.Y, 6);
        }

        /// <summary>
        /// Returns the messages the command reported, which several tests compare exactly.
        /// </summary>
        static List<string> Run(string command) => Host.Execute(Prefix + command);

        static List<string> NewScripts(Action action)
        {
            // Only commands appended while the action runs are returned; the count taken before it
            // marks where they begin.
            int start = ScriptEnvironment.Commands.Count;
            action();
            return ScriptEnvironment.Commands.Skip(start).ToList();
        }

        /// <summary>Changes a setting of the add-in, as its options page does.</summary>
        static void SetSetting(string name, object value)
        {
            // The settings class lives in the add-in's assembly, so it is found through the add-in
            // instance's type. Default is static, hence the null target.
            Type settings = Host.Program.AddIn.GetType().Assembly.GetType("SpaceClaim.Api.V22.Examples.Properties.Settings");
            object current = settings.GetProperty("Default").GetValue(null);
            settings.GetProperty(name).SetValue(current, value);
        }

        /// <summary>Runs an action; the user fills in each dialog it opens, once it is shown, and presses the named button.</summary>
        static void Answering(string button, Action<Forms.Form> fill, Action action)
        {
            // A Windows Forms timer is dispatched by the message loop, which a modal dialog keeps
            // pumping. The handler therefore runs while action is blocked showing the dialog, and
            // disposing the timer at the end stops it.
            using (var timer = new Forms.Timer { Interval = 50 })
            {
                int shown = 0, tries = 0;
                timer.Tick += (s, e) =>
                {
                    // The last visible modal form with a handle is the most recently opened, so a
                    // dialog opened from another dialog is answered before its parent.
                    var dialog = Forms.Application.OpenForms.Cast<Forms.Form>().LastOrDefault(f => f.Modal && f.Visible && f.IsHandleCreated);
                    // shown counts ticks on which a dialog is open and is reset after each answer.
                    // A dialog is answered on the fourth such tick, about 150 ms or more after it
                    // appears at the 50 ms interval.
                    if (dialog == null || ++shown < 4)
                        return;
                    shown = 0;
                    // the dialog gets the answer (Cancel after three tries); a message box it raises gets its first button
                    var buttons = HostProgram.Flatten(dialog).OfType<Forms.Button>().ToList();
                    Func<string, Forms.Button> named = text => buttons.FirstOrDefault(b => b.Text == text || b.Text == "&" + text);
                    // The named button is pressed on the first three dialogs that have it. After
                    // that, or when a dialog lacks it, Cancel is pressed, or the first button if
                    // there is no Cancel. tries grows only when the named button exists.
                    var target = named(button) != null && ++tries <= 3 ? named(button) : named("Cancel") ?? buttons.First();
                    // The dialog is filled only when its named button is the target, just before
                    // the click is queued.
                    if (target == named(button))
                        fill(dialog);
                    dialog.BeginInvoke(new Action(target.PerformClick));   // after this tick, so that a dialog it opens is answered too
                };
                timer.Start();
                action();
            }
        }

        /// <summary>
        /// The body goes straight into the main part, outside any component, and is returned so
        /// that tests can set its layer or move it.
        /// </summary>
        static DesignBody Loose(string name, Body shape) => DesignBody.Create(Host.MainPart, name, shape);

        /// <summary>A loose 40x40x3 square tube of 1 m: the body of an inserted one, its component removed.</summary>
        static DesignBody LooseSquareTube()
        {
            Insert("InsertSquareDrawValidate", "InsertSquareDrawType", "40x40x3", Host.Line(0, 0, 0, 1, 0, 0));
            // Last is the component the insert has just added.
            var component = Host.Components.Last();
            // The master's shape is copied before the component is deleted, so the new body stands
            // on its own in the main part.
            var body = Loose("loose", component.GetDescendants<IDesignBody>().First().Master.Shape.Copy());
            component.Delete();
            return body;
        }

        /// <summary>
        /// An x by y rectangle on the XY plane, extruded by thickness. For example, Plate(0.2, 0.1,
        /// 0.01) is 0.0002 m³, or 200000 mm³.
        /// </summary>
        static Body Plate(double x, double y, double thickness) => Body.ExtrudeProfile(new RectangleProfile(Plane.PlaneXY, x, y), thickness);

        /// <summary>
        /// Two concentric circles give an annular profile, extruded by length. For 0.0483 and
        /// 0.0032, the outer radius is 0.02415 m and the inner radius 0.02095 m.
        /// </summary>
        static Body RoundTube(double diameter, double wall, double length) => Body.ExtrudeProfile(new Profile(Plane.PlaneXY, new ITrimmedCurve[]
        {
            CurveSegment.Create(Circle.Create(Frame.World, diameter / 2)),
            CurveSegment.Create(Circle.Create(Frame.World, diameter / 2 - wall))
        }), length);

        #endregion

        #region F12 Assembly structure

        [Fact]
        public void OpenSTEPOpensTheChosenFileAndKeepsItsPathAndFolder()
        {
            Host.NewWindow();
            Window before = Window.ActiveWindow;
            // Cancelling the file dialog must leave the same window active, with no document
            // opened.
            Answering("Cancel", dialog => { }, () => Command.Execute(Prefix + "OpenSTEP"));
            Assert.Same(before, Window.ActiveWindow);

            // The N format writes the GUID without hyphens, giving a unique file name in the temp
            // folder for each run.
            string path = Path.Combine(Path.GetTempPath(), "weldments-open-" + Guid.NewGuid().ToString("N") + ".stp");
            // The file holds only the opening and closing lines of an ISO 10303-21 exchange file.
            File.WriteAllText(path, "ISO-10303-21;\nEND-ISO-10303-21;\n");
            // the runtime's file dialog starts on the desktop and refuses to open anything when that folder is missing
            string desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            bool noDesktop = !Directory.Exists(desktop);
            // The desktop folder is created only when it is missing and removed afterwards only if
            // this test made it.
            if (noDesktop)
                Directory.CreateDirectory(desktop);
            try
            {
                // the user types the file's path and opens it
                Answering("Open", dialog => HostProgram.Flatten(dialog).OfType<Forms.ComboBox>().First(c => c.GetType() == typeof(Forms.ComboBox) && c.DropDownStyle == Forms.ComboBoxStyle.DropDown).Text = path, () => Command.Execute(Prefix + "OpenSTEP"));
            }
            finally
            {
                // The temp file and any desktop folder made here are removed even when the dialog
                // run throws.
                File.Delete(path);
                if (noDesktop)
                    Directory.Delete(desktop);
            }
            Document doc = Window.ActiveWindow.Document;
            Assert.NotSame(before, Window.ActiveWindow);
            Assert.Equal("Open " + path, Document.Journal.Last());
            Assert.Equal(path, doc.CustomProperties["path"].Value);
            Assert.Equal(Path.GetDirectoryName(path), doc.CustomProperties["folder"].Value);
        }

        [Fact]
        public void BreakStructurePutsEachBodyInItsOwnComponentKeepingLayerAndProperties()
        {
            ThreeTubes();
            Loose("plate", Plate(0.2, 0.1, 0.01));
            // Scripts are captured so the test can check the host commands the command issues, not
            // only its effect on the model.
            var scripts = NewScripts(() => Run("BreakStructure"));

            // The flatten script may appear anywhere among the scripts, but the layer clean-up
            // must be the last one issued.
            Assert.Contains("result = ComponentHelper.FlattenAssembly(Selection.Create(GetRootPart()))", scripts);
            Assert.Equal("result = Layers.DeleteEmpties()", scripts.Last());
            Assert.Empty(Host.MainPart.Bodies);
            // Three tubes and the plate make four components, each holding a single body.
            Assert.Equal(4, Host.Components.Length);
            Assert.All(Host.Components, c => Assert.Single(c.Content.Bodies));
            // The tubes are told apart from the plate by the layer of their body.
            var tubes = Host.Components.Where(c => c.Content.Bodies.First().Layer.Name == "tube").ToList();
            Assert.Equal(3, tubes.Count);
            Assert.All(tubes, c =>
            {
                Assert.Equal("Tube carré_40x40x3", c.Content.Master.Name);
                Assert.Equal("40x40x3", Host.Prop(c, "ProfilSection"));
                Assert.Equal("Tube carré", Host.Prop(c, "ProfilName"));
                Assert.Equal("tube", Host.Prop(c, "classification"));
            });
            var plate = Host.Components.Single(c => c.Content.Master.Name == "plate");
            Assert.Null(Host.Prop(plate, "classification"));
            // The plate keeps its size: 0.2 × 0.1 × 0.01 m is 0.0002 m³, which times 1e9 is 200000
            // mm³, compared in whole units.
            Assert.Equal(200000, plate.Content.Bodies.First().Shape.Volume * 1e9, 0);
        }

        [Fact]
        public void BreakStructureCWarnsThenCopiesEveryBodyIntoANewComponent()
        {
            ThreeTubes();
            var old = Host.Components;
            // Moving the first component up 0.5 m checks that copies keep their world position;
            // the Z centres expected below are 0, 0 and 0.5.
            old[0].Placement = Matrix.CreateTranslation(Vector.Create(0, 0, 0.5));
            var messages = Run("BreakStructureC");

            Assert.Equal(new[] { " Attention : Cette fonction supprime la structure afin de récupérer des corps" }, messages);
            Assert.All(old, c => Assert.True(c.IsDeleted));
            Assert.Equal(3, Host.Components.Length);
            Assert.All(Host.Components, c => Assert.Equal("solid", c.Content.Master.Name));
            // Volumes are in mm³ to one decimal, sorted. A 1 m tube is 420823, so its section is
            // 420.823 mm², and the 0.5 m tube is half of that, 210411.5.
            Assert.Equal(new[] { 210411.5, 420823, 420823 }, Host.Components.Select(c => Math.Round(c.Content.Bodies.Single().Shape.Volume * 1e9, 1)).OrderBy(v => v));
            Assert.Equal(new[] { 0, 0, 0.5 }, Host.Components.Select(c => Math.Round(c.Content.Bodies.Single().Shape.GetBoundingBox(Matrix.Identity).Center.Z, 6)).OrderBy(z => z));
        }

        [Fact]
        public void BreakStructureCopyMovesLooseBodiesIntoComponentsNamedAfterThem()
        {
            Host.NewWindow();
            Loose("plate", Plate(0.2, 0.1, 0.01));
            Loose("rond", RoundTube(0.0483, 0.0032, 0.6));
            var scripts = NewScripts(() => Run("BreakStructureCopy"));

            // The second script issued must remove empty components from the root part.
            Assert.Equal("result = ComponentHelper.DeleteEmptyComponents(Selection.Create(GetRootPart()))", scripts[1]);
            Assert.Empty(Host.MainPart.Bodies);
            Assert.Equal(new[] { "plate", "rond" }, Host.Components.Select(c => c.Content.Master.Name));
            Assert.All(Host.Components, c => Assert.All(c.Content.Bodies, b => Assert.Equal(c.Content.Master.Name, b.Name)));
        }

        /// <summary>Commands whose work is a host script file: the add-in hands the file to the script engine.</summary>
        [Theory]
        [InlineData("BreakStructureScript", "BreakStructure.scscript")]
        [InlineData("CreateStructureScript", "CreateStructureScript.scscript")]
        [InlineData("CreateStructure", "CreateStructure.scscript")]
        [InlineData("IdentifyBody", "IdentifyBody.scscript")]
        [InlineData("IdentifyBodyComp", "IdentifyBodyComp.scscript")]
        [InlineData("IdentifyBodyCompV2", "IdentifyBodyCompV2.scscript")]
        [InlineData("IdentifyBodyCompScriptV3", "IdentifyBodyCompScriptV3.scscript")]
        [InlineData("IdentifyBodyCompScriptV4", "IdentifyBodyCompScriptV4.scscript")]
        [InlineData("IdentifyBodyCompScriptV9", "IdentifyBodyCompScriptV9.scscript")]
        [InlineData("ProfilIdentification", "Identification.scscript")]
        [InlineData("ProfilNomenclatureBody", "Nomenclature.scscript")]
        [InlineData("ProfilNomenclaturePart", "NomenclaturePart.scscript")]
        public void ScriptJobsRunTheirScriptFile(string command, string file)
        {
            Host.NewWindow();
            var scripts = NewScripts(() => Run(command));
            // Exactly one script command is expected. Only the file name after the last slash or
            // backslash is compared, so the folder the add-in uses does not matter.
            string run = Assert.Single(scripts);
            Assert.StartsWith("RunScript ", run);
            Assert.Equal(file, run.Split('\\', '/').Last());
        }

        #endregion

        #region F13 Classification, identification and naming

        [Fact]
        public void ClassifyScriptPutsTubesSheetsAndOtherBodiesOnTheirLayers()
        {
            Host.NewWindow();
            // This leaves a loose body named loose and no component.
            LooseSquareTube();
            Loose("plate", Plate(0.2, 0.1, 0.01));
            Loose("block", Plate(0.01, 0.01, 0.05));
            Loose("rond", RoundTube(0.0483, 0.0032, 0.6));
            // It has the same wall as the previous round tube but a 50 mm outside diameter, and is
            // expected on the divers layer.
            Loose("rond hors catalogue", RoundTube(0.05, 0.0032, 0.6));
            Insert("InsertSquareDrawValidate", "InsertSquareDrawType", "40x40x3", Host.Line(0, 1, 0, 1, 1, 0));
            // Single holds because the loose tube's component was deleted, leaving the inserted
            // tube as the only component.
            var inserted = Host.Components.Single();
            // Its body is first moved to the default layer, so the command itself must put it
            // back.
            inserted.GetDescendants<IDesignBody>().First().Layer = Window.ActiveWindow.Document.DefaultLayer;
            Run("ClassifyScript");

            // C finds a component by its part's name, and Layer reads the layer of that
            // component's only body.
            IComponent C(string name) => Host.Components.Single(c => c.Content.Master.Name == name);
            string Layer(IComponent c) => c.GetDescendants<IDesignBody>().Single().Layer.Name;
            Assert.Empty(Host.MainPart.Bodies);
            Assert.Equal("tube", Layer(C("loose")));
            Assert.Equal("tube", Host.Prop(C("loose"), "classification"));
            Assert.Equal("Tube carré", Host.Prop(C("loose"), "ProfilName"));
            Assert.Equal("sheet", Layer(C("plate")));
            Assert.Equal("sheet", Host.Prop(C("plate"), "classification"));
            Assert.Equal("divers", Layer(C("block")));
            Assert.Equal("tube", Layer(C("rond")));
            Assert.Equal("divers", Layer(C("rond hors catalogue")));
            // a part the add-in made keeps its classification and goes back on the tube layer
            Assert.Equal("tube", Layer(inserted));
        }

        [Fact]
        public void ClassifyScriptTakesARoundTubeWhoseOuterSurfaceIsSplitInTwo()
        {
            Host.NewWindow();
            Point X(double x) => Point.Create(x, 0, 0);
            // Two half arcs, from +X to -X and back, close the outer circle of radius 0.02415 m,
            // so the outer cylinder is made of two faces. The inner circle's radius is 0.02415 -
            // 0.0032 = 0.02095 m.
            Loose("rond", Body.ExtrudeProfile(new Profile(Plane.PlaneXY, new ITrimmedCurve[]
            {
                CurveSegment.CreateArc(Point.Origin, X(0.02415), X(-0.02415), Direction.DirZ),
                CurveSegment.CreateArc(Point.Origin, X(-0.02415), X(0.02415), Direction.DirZ),
                CurveSegment.Create(Circle.Create(Frame.World, 0.02415 - 0.0032))
            }), 0.6));
            Run("ClassifyScript");
            Assert.Equal("tube", Host.Components.Single().GetDescendants<IDesignBody>().Single().Layer.Name);
        }

        [Fact]
        public void IdentifyCRebuildsComponentsAndMakesEqualTubesInstancesOfOnePart()
        {
            ThreeTubes();
            var components = Host.Components;
            // Answering No to the command's question must leave the same components, in the same
            // order.
            Answering("No", dialog => { }, () => Command.Execute(Prefix + "IdentifyC"));
            Assert.Equal(components, Host.Components);
            var messages = Run("IdentifyC");

            Assert.StartsWith("Cette fonction ne fonctionne qu'avec les composants", messages[0]);
            Assert.Contains("composant bien aligné ! - tu es trop fort", messages);
            Assert.Empty(Host.MainPart.Bodies);
            Assert.Equal(3, Host.Components.Length);
            var parts = Host.Components.Select(c => c.Template).Distinct().ToList();
            // The two 1 m tubes share one part and the 0.5 m tube has its own, hence two distinct
            // templates.
            Assert.Equal(2, parts.Count);
            AssertStandsForTheSecondTube(Host.Components[1]);
            Assert.All(Host.Components, c => Assert.Equal("Tube carré", Host.Prop(c, "ProfilName")));
            Assert.All(Host.Components, c => Assert.Equal("tube", Host.Prop(c, "classification")));
        }

        [Fact]
        public void NomenclaturePartWeldmentCNamesEachTubeAfterSectionAndLengthWithItsEndAngles()
        {
            ThreeTubes();
            // a 45 degree mitre on the end of the first tube
            var first = Host.Components[0];
            DesignBody body = first.GetDescendants<IDesignBody>().First().Master;
            // The ends are the planar faces with 16 edges. Of the first tube's two ends, the one
            // with the larger centre X is the end at x = 1.
            Face end = body.Shape.Faces.Where(f => f.Geometry is Plane && f.Edges.Count == 16).OrderBy(f => f.GetBoundingBox(Matrix.Identity).Center.X).Last();
            // Tilting that end by -π/4 about the Y-normal plane through (1, 0, 0) makes a 45°
            // mitre. Half the 40 mm width times tan 45° adds 20 mm, so the length read is 1000 +
            // 20 = 1020 mm.
            body.Shape.TaperFaces(new[] { end }, Plane.Create(Frame.Create(Point.Create(1, 0, 0), Direction.DirY)), -Math.PI / 4);
            Run("NomenclaturePartWeldmentC");

            Assert.Equal("Tube carré_40x40x3_L1020", first.Content.Master.Name);
            Assert.Equal("1020", Host.Prop(first, "Longueur"));
            // The angles are sorted before comparing, because the test does not fix which end
            // becomes Angle1.
            Assert.Equal(new[] { "45", "90" }, new[] { Host.Prop(first, "Angle1"), Host.Prop(first, "Angle2") }.OrderBy(a => a));
            // The 0.5 m tube is left untouched: 500 mm long with square ends.
            var half = Host.Components[2];
            Assert.Equal("Tube carré_40x40x3_L500", half.Content.Master.Name);
            Assert.Equal("500", Host.Prop(half, "Longueur"));
            Assert.Equal("90", Host.Prop(half, "Angle1"));
            Assert.Equal("90", Host.Prop(half, "Angle2"));
        }

        [Fact]
        public void NomenclatureIdentificationFindsTheSectionOfImportedBodies()
        {
            Host.NewWindow();
            LooseSquareTube();
            // A 50x30x3 rectangular tube, 0.8 m along X at y = 1, is then made loose in the same
            // way as the square one.
            Insert("InsertRectangleDrawValidate", "InsertRectangleProfilType", "50x30x3", Host.Line(0, 1, 0, 0.8, 1, 0));
            var rectangle = Host.Components.Single();
            Loose("rectangle", rectangle.GetDescendants<IDesignBody>().First().Master.Shape.Copy());
            rectangle.Delete();
            // A solid 33 × 600 × 33 mm bar with no catalogue section, which is expected to be
            // named by its length only.
            Loose("plat", Plate(0.033, 0.6, 0.033));
            // BreakStructureC first puts each loose body in a component, which the identification
            // command then works on.
            Run("BreakStructureC");
            Assert.Empty(Host.MainPart.Bodies);
            Run("NomenclaturePartWeldmentC_Identification");

            var names = Host.Components.Select(c => c.Content.Master.Name).ToList();
            // Here the names use a hyphen before the length, where NomenclaturePartWeldmentC
            // writes an underscore. The lengths come from the 1 m, 0.8 m and 0.6 m bodies.
            Assert.Equal(new[] { "Tube carré_40x40x3-L1000", "Tube rectangle_50x30x3-L800", "plat-L600" }, names);
            Assert.Equal("Tube carré", Host.Prop(Host.Components[0], "ProfilName"));
            Assert.Equal("Tube rectangle", Host.Prop(Host.Components[1], "ProfilName"));
            Assert.Equal("1000", Host.Prop(Host.Components[0], "Longueur"));
            Assert.Equal("90", Host.Prop(Host.Components[0], "Angle1"));
            Assert.Null(Host.Prop(Host.Components[2], "ProfilName"));
        }

        [Fact]
        public void IdentifyProfilJunctionWritesTheProfileOfBothSelectedFaces()
        {
            ThreeTubes();
            // For each of the first two tubes, the first planar face with 16 edges is an end face;
            // both faces are selected together.
            var ends = Host.Components.Take(2).Select(c => c.GetDescendants<IDesignFace>().First(f => f.Shape.Geometry is Plane && f.Edges.Count == 16)).ToArray();
            Host.Select(ends);
            Run("IdentifyProfilJunction");

            Assert.Equal("square", Host.Prop(Host.Components[0], "JunctionType"));
            Assert.Equal("square", Host.Prop(Host.Components[1], "JunctionType"));
            // The third tube was not selected, so it gets no junction type.
            Assert.Null(Host.Prop(Host.Components[2], "JunctionType"));
        }

        #endregion

        #region F14 Quantities and identical parts

        [Fact]
        public void SheetMetalQty5CountsIdenticalTubes()
        {
            ThreeTubes();
            Run("SheetMetalQty5");

            // The two 1 m tubes count 2 each and the 0.5 m tube counts 1; only the second of the
            // equal pair is marked Occ.
            Assert.Equal(new[] { "2", "2", "1" }, Host.Components.Select(c => Host.Prop(c, "Qty")));
            Assert.Equal(new[] { null, "True", null }, Host.Components.Select(c => Host.Prop(c, "Occ")));
            Assert.All(Host.Components, c => Assert.Equal("ok", Host.Prop(c, "done")));
            Assert.All(Host.Components, c => Assert.Equal("Tube carré_40x40x3", c.Name));

            // a document of loose bodies only is first put into components by a script
            Host.NewWindow();
            LooseSquareTube();
            // With no component in the document, the command issues the CreateStructure script and
            // no other script.
            Assert.EndsWith("CreateStructure.scscript", Assert.Single(NewScripts(() => Run("SheetMetalQty5"))));
        }

        [Fact]
        public void SheetMetalQty5PassesOverATubeLayerBodyOutsideAnyComponent()
        {
            ThreeTubes();
            // The plate is on the tube layer but sits in the main part, and must not change the
            // counts.
            Loose("plate", Plate(0.2, 0.1, 0.01)).Layer = Window.ActiveWindow.Document.GetLayer("tube");
            Run("SheetMetalQty5");

            Assert.Equal(new[] { "2", "2", "1" }, Host.Components.Select(c => Host.Prop(c, "Qty")));
        }

        /// <summary>Two equal angle plates, the second drawn from another corner and its component moved.</summary>
        [Fact]
        public void SheetMetalQty5CountsAMovedCopyDrawnFromAnotherCorner()
        {
            Host.NewWindow();
            Document doc = Window.ActiveWindow.Document;
            Layer tube = Layer.Create(doc, "tube", System.Drawing.Color.Blue);
            // The six corners of an L-shaped outline whose legs are 0.3 m long and 0.05 m wide.
            var corners = new[] { Point.Create(0, 0, 0), Point.Create(0.3, 0, 0), Point.Create(0.3, 0.05, 0), Point.Create(0.05, 0.05, 0), Point.Create(0.05, 0.3, 0), Point.Create(0, 0.3, 0) };
            foreach (int start in new[] { 0, 5 })
            {
                // start 0 begins the loop at the origin and start 5 at (0, 0.3, 0), so the two
                // bodies are one shape traced from different corners.
                var loop = corners.Skip(start).Concat(corners.Take(start)).ToArray();
                Part part = Part.Create(doc, "equerre");
                // Each corner is joined to the next, with the modulo wrapping the last corner back
                // to the first. The body is put on the tube layer so the command counts it.
                DesignBody.Create(part, "solid", Body.ExtrudeProfile(new Profile(Plane.PlaneXY, loop.Select((p, i) => (ITrimmedCurve)CurveSegment.Create(p, loop[(i + 1) % loop.Length]))), 0.01)).Layer = tube;
                // start also sets the offset, so the second component is moved 5 m along X.
                Component.Create(Host.MainPart, part).Placement = Matrix.CreateTranslation(Vector.Create(start, 0, 0));
            }
            Run("SheetMetalQty5");

            Assert.Equal(new[] { "2", "2" }, Host.Components.Select(c => Host.Prop(c, "Qty")));
        }

        [Fact]
        public void WeldmentQtyNameRenamesTheComponentsWhenTheSettingAsks()
        {
            ThreeTubes();
            // The setting is switched on only for this run and switched off again in finally,
            // since add-in settings outlive the test.
            SetSetting("CB_qty_nameText", true);
            try
            {
                Run("WeldmentQtyName");
            }
            finally
            {
                SetSetting("CB_qty_nameText", false);
            }
            Assert.Equal(new[] { "qty2", "qty2", "qty1" }, Host.Components.Select(c => c.Name));
            Assert.Equal(new[] { "2", "2", "1" }, Host.Components.Select(c => Host.Prop(c, "Qty")));
        }

        [Fact]
        public void WeldmentQtyWritesQtyOccAndDone()
        {
            ThreeTubes();
            // An Occ flag is set on the 0.5 m tube's part beforehand; the command must clear it,
            // as the null expected below shows.
            CustomPartProperty.Create(Host.Components[2].Content.Master, "Occ", "True");
            Run("WeldmentQty");

            Assert.Equal(new[] { "2", "2", "1" }, Host.Components.Select(c => Host.Prop(c, "Qty")));
            Assert.Equal(new[] { null, "True", null }, Host.Components.Select(c => Host.Prop(c, "Occ")));
            Assert.All(Host.Components, c => Assert.Equal("ok", Host.Prop(c, "done")));
        }

        [Fact]
        public void WeldmentQtySimpleCountsAndRenames()
        {
            ThreeTubes();
            Run("WeldmentQtySimple");

            Assert.Equal(new[] { "2", "2", "1" }, Host.Components.Select(c => Host.Prop(c, "Qty")));
            Assert.Equal(new[] { "qty2", "qty2", "qty1" }, Host.Components.Select(c => c.Name));
            Assert.Equal("True", Host.Prop(Host.Components[1], "Occ"));
            Assert.Empty(Host.MainPart.Bodies);
        }

        [Fact]
        public void WeldmentQtySimpleLeavesABodyOfTheMainPartAsItIs()
        {
            ThreeTubes();
            IDesignBody tube = Host.Components[0].GetDescendants<IDesignBody>().First();
            // A copy of the first tube's shape on the same layer, but in the main part, outside
            // any component.
            DesignBody loose = Loose("loose", tube.Master.Shape.Copy());
            loose.Layer = tube.Master.Layer;
            Run("WeldmentQtySimple");

            Assert.Equal(new[] { "2", "2", "1" }, Host.Components.Select(c => Host.Prop(c, "Qty")));
            // The loose copy must be neither counted nor moved: it is still the same object and
            // the main part's only body.
            Assert.Same(loose, Assert.Single(Host.MainPart.Bodies));
        }

        [Theory]
        [InlineData("CalculQtyWithoutBreak")]
        [InlineData("WeldmentQtyProp")]
        public void QtyWithoutBreakWritesTheCountOnTheFirstOfEachVolume(string command)
        {
            ThreeTubes();
            Loose("plate", Plate(0.2, 0.1, 0.01));
            Run(command);

            // Only the first component of each volume gets the count: 2 for the first 1 m tube,
            // nothing for its twin and 1 for the 0.5 m tube. The loose plate is not counted, and
            // no done flag is written.
            Assert.Equal(new[] { "2", null, "1" }, Host.Components.Select(c => Host.Prop(c, "Qty")));
            Assert.All(Host.Components, c => Assert.Null(Host.Prop(c, "done")));
        }

        [Fact]
        public void WeldmentQtySymCopiesEveryBodyToItsOwnFrame()
        {
            ThreeTubes();
            // SheetMetalQty5 first writes Qty values, which WeldmentQtySym must then remove.
            Run("SheetMetalQty5");
            Run("WeldmentQtySym");

            Assert.All(Host.Components, c => Assert.Null(Host.Prop(c, "Qty")));
            var copies = Host.MainPart.Bodies;
            Assert.Equal(3, copies.Count);
            Assert.All(copies, b => Assert.Equal("copy draw direct", b.Name));
            // Each copy's centre of mass lies at the origin, to within 1e-9 m.
            Assert.All(copies, b => Assert.Equal(0, b.MassProperties.Center.Vector.Magnitude, 9));
            // in its own frame each copy lies along Y, whatever its direction in the model
            Assert.All(copies, b => Assert.True(b.Shape.GetBoundingBox(Matrix.Identity).Size.Y > 0.4));
        }

        [Theory]
        [InlineData("WeldmentQtySym")]
        [InlineData("WeldmentQtySymListe")]
        public void WeldmentQtySymRunAgainReplacesItsCopies(string command)
        {
            ThreeTubes();
            Run(command);
            // The second run must replace the first run's copies, leaving three bodies rather than
            // six.
            Run(command);

            Assert.Equal(3, Host.MainPart.Bodies.Count);
        }

        [Fact]
        public void WeldmentQtySymListeShowsTheCountOnceForEachBody()
        {
            ThreeTubes();
            // the first tube counts its twin; each later body counts only the bodies not yet counted
            Assert.Equal(new[] { "2", "1", "1" }, Run("WeldmentQtySymListe"));
            Assert.Equal(3, Host.MainPart.Bodies.Count);
        }

        [Fact]
        public void WeldmentQtySymBodyReportsEachGroupOfSymmetricBodies()
        {
            ThreeTubes();
            // Each group is one line ending in a newline, all in a single message: the equal 1 m
            // tubes as 2 and the 0.5 m tube as 1.
            Assert.Equal(new[] { "Tube carré_40x40x3 : 2" + System.Environment.NewLine + "Tube carré_40x40x3 : 1" + System.Environment.NewLine }, Run("WeldmentQtySymBody"));
        }

        [Fact]
        public void CalculBodyQtySymFindsIdenticalTubesByTheirVertices()
        {
            ThreeTubes();
            Loose("plate", Plate(0.2, 0.1, 0.01));
            // The loose plate is ignored. The counted pair is renamed qty2, while the single tube
            // keeps its name.
            Run("CalculBodyQtySymDuplicateVertexTEST");

            Assert.Equal(new[] { "qty2", "qty2", "Tube carré_40x40x3" }, Host.Components.Select(c => c.Name));
            Assert.Equal(new[] { "2", "2", "1" }, Host.Components.Select(c => Host.Prop(c, "Qty")));
            Assert.Equal("True", Host.Prop(Host.Components[1], "Occ"));
        }

        [Theory]
        [InlineData("IdentifySameTubeComp")]
        [InlineData("IdentifySameTubeCompPlacement")]
        public void IdentifySameTubeCompReplacesIdenticalTubesByInstancesOfOnePart(string command)
        {
            ThreeTubes();
            var second = Host.Components[1];
            // The command must report no message and issue only the colour script.
            var scripts = NewScripts(() => Assert.Empty(Run(command)));

            Assert.EndsWith("RandomColor.scscript", scripts.Single());
            Assert.True(second.IsDeleted);
            Assert.Equal(3, Host.Components.Length);
            // The new instance is appended after the surviving components, so it sits at index 2
            // and the 0.5 m tube moves to index 1.
            var instance = Host.Components[2];
            AssertStandsForTheSecondTube(instance);
            Assert.Equal("2", Host.Prop(instance, "Qty"));
            Assert.Equal("1", Host.Prop(Host.Components[1], "Qty"));
        }

        [Theory]
        [InlineData("IdentifySameTubeComp")]
        [InlineData("IdentifySameTubeCompPlacement")]
        public void IdentifySameTubeCompReplacesATubeMovedFromWhereItWasDrawn(string command)
        {
            ThreeTubes();
            var second = Host.Components[1];
            // The second tube is raised 0.5 m. The replacing instance must take that position, so
            // its box centre is (2, 0.5, 0.5).
            second.Master.Placement = Matrix.CreateTranslation(Vector.Create(0, 0, 0.5));
            Assert.Empty(Run(command));

            Assert.True(second.IsDeleted);
            var instance = Host.Components[2];
            Assert.Same(Host.Components[0].Template, instance.Template);
            Assert.Equal(Point.Create(2, 0.5, 0.5), instance.GetDescendants<IDesignBody>().First().Shape.GetBoundingBox(Matrix.Identity).Center);
        }

        [Theory]
        [InlineData("IdentifySameTubeComp")]
        [InlineData("IdentifySameTubeCompPlacement")]
        public void IdentifySameTubeCompLeavesRoundTubesAsTheyAre(string command)
        {
            Host.NewWindow();
            // Two equal round tubes of 1 m, which the command must leave untouched.
            Insert("InsertTubeDrawValidate", "InsertTubeProfilType", "48.3x3.2", Host.Line(0, 0, 0, 1, 0, 0), Host.Line(0, 1, 0, 1, 1, 0));
            var tubes = Host.Components;
            Assert.Empty(Run(command));
            // Equal compares the sequences, so the same components must remain in the same order.
            Assert.Equal(tubes, Host.Components);
        }

        [Theory]
        [InlineData("IdentifySameTubeComp")]
        [InlineData("IdentifySameTubeCompPlacement")]
        public void IdentifySameTubeCompPassesOverABodyOutsideAnyComponent(string command)
        {
            ThreeTubes();
            Loose("plate", Plate(0.2, 0.1, 0.01));
            Assert.Empty(Run(command));
            // The plate outside any component is passed over, and the tubes are still replaced.
            AssertStandsForTheSecondTube(Host.Components[2]);
        }

        [Fact]
        public void LinkCenterFaceLinksIdenticalComponentsToOnePart()
        {
            ThreeTubes();
            var second = Host.Components[1];
            Run("LinkCenterFace");

            Assert.Equal("true", Window.ActiveWindow.Document.CustomProperties["link"].Value);
            Assert.True(second.IsDeleted);
            var instance = Host.Components[2];
            AssertStandsForTheSecondTube(instance);
            Assert.All(Host.Components, c => Assert.Equal("ok", Host.Prop(c, "done")));
        }

        [Fact]
        public void LinkCenterFaceLeavesALoosePlateAndTheMovedFirstTubeWhereTheyAre()
        {
            ThreeTubes();
            Loose("plate", Plate(0.2, 0.1, 0.01));
            var first = Host.Components[0];
            // Transforming the first tube's master occurrence moves its component 0.5 m up, and
            // the command must keep that placement.
            first.Master.Transform(Matrix.CreateTranslation(Vector.Create(0, 0, 0.5)));

            Run("LinkCenterFace");

            Assert.Equal(Vector.Create(0, 0, 0.5), first.Placement.Translation);
            AssertStandsForTheSecondTube(Host.Components[2]);
        }

        [Fact]
        public void DeleteCustomPropertiesRemovesTheComputedProperties()
        {
            ThreeTubes();
            Run("NomenclaturePartWeldmentC");
            Run("SheetMetalQty5");
            Run("DeleteCustomProperties");

            foreach (var c in Host.Components)
            {
                // Of all the properties the two commands wrote, only the section properties set at
                // insertion remain.
                Assert.Equal(new[] { "ProfilName", "ProfilSection" }, c.Content.Master.CustomProperties.Keys.OrderBy(k => k));
            }
        }

        #endregion

        #region Rules

        /// <summary>The same part whatever its place and direction; another length or shape is another part.</summary>
        [Fact]
        public void WhatCountsAsTheSamePart()
        {
            ThreeTubes();
            // A fourth tube of another section, 50x50x3, 1 m along X at y = 3.
            Insert("InsertSquareDrawValidate", "InsertSquareDrawType", "50x50x3", Host.Line(0, 3, 0, 1, 3, 0));
            // plates on the tube layer: two equal ones, one turned, and one of the same volume but of another shape
            Layer tube = Window.ActiveWindow.Document.GetLayer("tube");
            Loose("plate", Plate(0.2, 0.1, 0.01)).Layer = tube;
            // A second plate of the same size, turned 1 rad about the Z axis through the origin.
            var turned = Loose("plate", Plate(0.2, 0.1, 0.01));
            turned.Transform(Matrix.CreateRotation(Line.Create(Point.Origin, Direction.DirZ), 1));
            turned.Layer = tube;
            // At 0.4 × 0.05 × 0.01 m this plate is also 0.0002 m³: the same volume as the others,
            // but another shape.
            Loose("plate", Plate(0.4, 0.05, 0.01)).Layer = tube;
            Run("BreakStructure");
            Run("WeldmentQty");
            // In component order: the 1 m pair 2 and 2, the 0.5 m tube 1, the 50x50x3 tube 1, the
            // equal plates 2 and 2, and the long plate 1.
            Assert.Equal(new[] { "2", "2", "1", "1", "2", "2", "1" }, Host.Components.Select(c => Host.Prop(c, "Qty")));
            Run("SheetMetalQty5");
            // SheetMetalQty5 must give the same counts as WeldmentQty on the same components.
            Assert.Equal(new[] { "2", "2", "1", "1", "2", "2", "1" }, Host.Components.Select(c => Host.Prop(c, "Qty")));
        }

        #endregion
    }
}
