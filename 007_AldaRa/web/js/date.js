/*
 * 日期选择（会员卡出生日期、自定义表单的时间框）：
 * DJsInputDate(event, 触发元素, 填写元素) 在触发元素下方打开月历，点选的日期以 yyyy-MM-dd 写入填写元素；
 * 点月历外任意处关闭。不依赖 jQuery。
 */
var DJsDateBox = null, DJsDateInput = null;

function DJsDateStop(e) {
    e = e || window.event;
    if (!e) { return; }
    if (e.stopPropagation) { e.stopPropagation(); } else { e.cancelBubble = true; }
}

function DJsInputDate(e, Obj, Input) {
    DJsDateStop(e);
    DJsDateInput = Input || Obj;
    var Val = /^(\d{4})-(\d{1,2})-(\d{1,2})/.exec(DJsDateInput.value || ''), Day = Val ? new Date(Val[1], Val[2] - 1, Val[3]) : new Date();
    if (!DJsDateBox) {
        DJsDateBox = document.createElement('div');
        DJsDateBox.style.cssText = 'position:absolute;z-index:99999;background:#fff;color:#333;border:1px solid #ababab;border-radius:5px;padding:5px;font:12px/22px Arial,sans-serif;';
        DJsDateBox.onclick = DJsDateStop;
        document.body.appendChild(DJsDateBox);
        if (document.addEventListener) { document.addEventListener('click', DJsDateClose, false); } else { document.attachEvent('onclick', DJsDateClose); }
    }
    var Rect = Obj.getBoundingClientRect(), Doc = document.documentElement;
    DJsDateBox.style.left = (Rect.left + (window.pageXOffset || Doc.scrollLeft)) + 'px';
    DJsDateBox.style.top = (Rect.bottom + (window.pageYOffset || Doc.scrollTop)) + 'px';
    DJsDateBox.style.display = 'block';
    DJsDateShow(Day.getFullYear(), Day.getMonth());
}

function DJsDateClose() {
    if (DJsDateBox) { DJsDateBox.style.display = 'none'; }
}

function DJsDateShow(Y, M) {
    Y = parseInt(Y, 10); M = parseInt(M, 10);
    if (M < 0) { Y--; M = 11; } else if (M > 11) { Y++; M = 0; }
    var Now = new Date().getFullYear(), i;
    var Html = ['<div style="white-space:nowrap;text-align:center"><a href="javascript:;" onclick="DJsDateShow(' + Y + ',' + (M - 1) + ')">&lt;</a> <select onchange="DJsDateShow(this.value,' + M + ')">'];
    for (i = Math.max(Now + 10, Y); i >= Math.min(1900, Y); i--) {
        Html.push('<option value="' + i + '"' + (i == Y ? ' selected' : '') + '>' + i + '</option>');
    }
    Html.push('</select> <select onchange="DJsDateShow(' + Y + ',this.value)">');
    for (i = 0; i < 12; i++) {
        Html.push('<option value="' + i + '"' + (i == M ? ' selected' : '') + '>' + (i + 1) + '\u6708</option>');
    }
    Html.push('</select> <a href="javascript:;" onclick="DJsDateShow(' + Y + ',' + (M + 1) + ')">&gt;</a></div><table cellspacing="0" cellpadding="3" style="text-align:center;margin:auto"><tr>');
    var Week = '\u65e5\u4e00\u4e8c\u4e09\u56db\u4e94\u516d';
    for (i = 0; i < 7; i++) { Html.push('<th>' + Week.charAt(i) + '</th>'); }
    Html.push('</tr><tr>');
    var First = new Date(Y, M, 1).getDay(), Days = new Date(Y, M + 1, 0).getDate();
    for (i = 0; i < First; i++) { Html.push('<td></td>'); }
    var Cell = '<td style="padding:2px 5px">';
    for (i = 1; i <= Days; i++) {
        if (i > 1 && (First + i - 1) % 7 == 0) { Html.push('</tr><tr>'); }
        Html.push(Cell + '<a href="javascript:;" onclick="DJsDatePick(' + Y + ',' + M + ',' + i + ')">' + i + '</a></td>');
    }
    Html.push('</tr></table>');
    DJsDateBox.innerHTML = Html.join('');
}

function DJsDatePick(Y, M, D) {
    DJsDateInput.value = Y + '-' + (M < 9 ? '0' : '') + (M + 1) + '-' + (D < 10 ? '0' : '') + D;
    DJsDateClose();
}
