// Small stand-in for the NSoup package (not served here). It holds only the members that
// ReporteUtils and ReporteOrganigrama call, and hands parsing, CSS selection and serialisation
// on to AngleSharp.
using System.Collections.Generic;
using System.Linq;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;
using NSoup.Nodes;

namespace NSoup
{
    public static class NSoupClient
    {
        public static Nodes.Document Parse(string html) { return new Nodes.Document(new HtmlParser().ParseDocument(html)); }
    }
}

namespace NSoup.Parse
{
    public class Tag
    {
        public string Name { get; private set; }
        public static Tag ValueOf(string name) { return new Tag { Name = name }; }
    }
}

namespace NSoup.Nodes
{
    public class Element
    {
        // Elements made with new Element(...) belong to this document until appended elsewhere.
        static readonly IDocument Suelto = new HtmlParser().ParseDocument("");
        internal readonly IElement E;

        internal Element(IElement e) { E = e; }
        /// <summary>
        /// baseUri is ignored here. In NSoup the element keeps it for resolving relative links.
        /// </summary>
        public Element(NSoup.Parse.Tag tag, string baseUri) : this(Suelto.CreateElement(tag.Name)) { }

        public Elements Select(string css) { return new Elements(E.QuerySelectorAll(css).Select(x => new Element(x))); }
        public string Html() { return E.InnerHtml; }
        public Element Html(string html) { E.InnerHtml = html ?? ""; return this; }
        /// <summary>
        /// TextContent keeps whitespace as it stands, whereas NSoup's Text() trims and collapses
        /// it.
        /// </summary>
        public string Text() { return E.TextContent; }
        public Element Text(string text) { E.TextContent = text ?? ""; return this; }
        public string Attr(string name) { return E.GetAttribute(name) ?? ""; }
        public Element Attr(string name, string value) { E.SetAttribute(name, value); return this; }
        public Element AddClass(string name) { E.ClassList.Add(name); return this; }
        public Element AppendChild(Element child) { E.AppendChild(child.E); return this; }
        public void Remove() { E.Remove(); }
        public string OuterHtml() { return E.OuterHtml; }
        public override string ToString() { return OuterHtml(); }
    }

    public class Document : Element
    {
        readonly IDocument D;
        internal Document(IDocument d) : base(d.DocumentElement) { D = d; }
        public Element Body { get { return new Element(D.Body); } }
        public override string ToString() { return D.ToHtml(); }
    }

    public class Elements : List<Element>
    {
        internal Elements(IEnumerable<Element> e) : base(e) { }
        public Element First { get { return Count > 0 ? this[0] : null; } }
        public Elements Eq(int i) { return new Elements(this.Skip(i).Take(1)); }
        public Elements Html(string html) { ForEach(e => e.Html(html)); return this; }
        public Elements Text(string text) { ForEach(e => e.Text(text)); return this; }
    }
}
