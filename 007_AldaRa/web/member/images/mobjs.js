/* mobjs.js: the mobile member centre's own script (loaded by its page frame beside js/js.js). */

/* The header's menu button opens and closes the drop-down: openhide(id, 'block' | 'none'). */
function openhide(id, display) {
  var e = document.getElementById(id);
  if (e) { e.style.display = display; }
}
