/* hdhcjtp.js: cutting a cover picture out of a chosen one (the cjtp screen of the content admin).
   Hdhhtml5Reader draws the chosen file on canvas#hdhcmsoldcanvas; dragging on it marks the area
   (div#hdhcmscliptox); button#hdhcmsbtnclip copies that area onto canvas#hdhcmsnowcanvas and puts it,
   as base64 JPEG text, into input#hdhtp (CallalorWj), which the form posts. */
var HdhCjtpClip = { x: 0, y: 0, w: 0, h: 0, sx: 0, sy: 0, down: false };

function Hdhhtml5Reader(fileId, canvasId) {
  var f = document.getElementById(fileId), file = f && f.files && f.files[0];
  if (!file || !window.FileReader) { return; }
  var r = new FileReader();
  r.onload = function () {
    var img = new Image();
    img.onload = function () {
      var c = document.getElementById(canvasId), scale = Math.min(1, c.width / img.width, c.height / img.height);
      c.getContext('2d').clearRect(0, 0, c.width, c.height);
      c.getContext('2d').drawImage(img, 0, 0, img.width * scale, img.height * scale);
      var side = Math.min(300, img.width * scale, img.height * scale);
      HdhCjtpBox(0, 0, side, side);
    };
    img.src = r.result;
  };
  r.readAsDataURL(file);
}

/* Shows the marked area over the chosen picture. */
function HdhCjtpBox(x, y, w, h) {
  HdhCjtpClip.x = x; HdhCjtpClip.y = y; HdhCjtpClip.w = w; HdhCjtpClip.h = h;
  var box = document.getElementById('hdhcmscliptox');
  box.style.cssText = 'position:absolute;border:1px dashed #f00;pointer-events:none;left:' + x + 'px;top:' + y + 'px;width:' + w + 'px;height:' + h + 'px;';
}

(function () {
  var old = document.getElementById('hdhcmsoldcanvas'), now = document.getElementById('hdhcmsnowcanvas');
  function at(e) { var b = old.getBoundingClientRect(); return { x: e.clientX - b.left, y: e.clientY - b.top }; }
  old.onmousedown = function (e) { var p = at(e); HdhCjtpClip.down = true; HdhCjtpClip.sx = p.x; HdhCjtpClip.sy = p.y; };
  old.onmousemove = function (e) {
    if (!HdhCjtpClip.down) { return; }
    var p = at(e);
    HdhCjtpBox(Math.min(p.x, HdhCjtpClip.sx), Math.min(p.y, HdhCjtpClip.sy), Math.abs(p.x - HdhCjtpClip.sx), Math.abs(p.y - HdhCjtpClip.sy));
  };
  old.onmouseup = function () { HdhCjtpClip.down = false; };
  document.getElementById('hdhcmsbtnclip').onclick = function () {
    if (HdhCjtpClip.w < 1 || HdhCjtpClip.h < 1) { return; }
    now.width = HdhCjtpClip.w; now.height = HdhCjtpClip.h;
    now.getContext('2d').drawImage(old, HdhCjtpClip.x, HdhCjtpClip.y, HdhCjtpClip.w, HdhCjtpClip.h, 0, 0, HdhCjtpClip.w, HdhCjtpClip.h);
    document.getElementById('hdhtp').value = now.toDataURL('image/jpeg');
    document.getElementById('img').style.display = 'none';
  };
})();
