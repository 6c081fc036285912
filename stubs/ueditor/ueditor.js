/* Stand-in for the third-party rich-text editor (UEditor) that the admin and member pages load as
   admin/ueditor.config.js (or admin/ueditor.config-small.js), admin/ueditor.all.min.js and
   admin/lang/zh-cn/zh-cn.js (start.sh serves this one file at each of those URLs). It holds only
   what the pages call: UE.getEditor(id) turns the <script id="id" type="text/plain"> that holds
   the body's HTML into a plain text area, and getContent() gives back what is typed there, as the
   HTML that addlr() puts into CallalorLr. */
if (!window.UE) {
  window.UE = {
    editors: {},
    getEditor: function (id) {
      var editor = UE.editors[id];
      if (!editor) {
        var holder = document.getElementById(id), box = document.createElement('textarea');
        box.id = id;
        box.style.cssText = holder.style.cssText || 'width:99%;height:500px;';
        box.value = holder.text.replace(/^\n/, '');
        holder.parentNode.replaceChild(box, holder);
        editor = UE.editors[id] = { getContent: function () { return box.value; } };
      }
      return editor;
    }
  };
}
