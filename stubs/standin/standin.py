#!/usr/bin/env python3
"""Stand-in (test tooling, not part of the program) for the outside services the program calls
from the server: WeChat (api.weixin.qq.com, mp.weixin.qq.com), Baidu (openapi.baidu.com,
data.zz.baidu.com), Bing (ssl.bing.com), the QQ map IP location (apis.map.qq.com) and the payment
gateways (mapi.alipay.com, wap.tenpay.com, gw.tenpay.com, mch.tenpay.com, api.mch.weixin.qq.com, and
the Chinabank cashier pay3.chinabank.com.cn that the browser's form posts to).

The HostMap module (stubs/HostMap) sends http(s)://HOST/path to http://127.0.0.1:PORT/HOST/path;
this server routes on that first path segment (or on the Host header). Each request is written as
one JSON file to the record folder. Tokens, tickets and ids are generated here and checked when
they come back.

Payment gateways issue a Tenpay token_id or a WeChat prepay_id for any well-formed, signed request,
and answer unpaid/failed everywhere else. Only a test's own call to the control route
  POST /__standin/pay   order=<order number>[&key=<merchant key>][&partner=<partner id>]
makes that order paid: it answers {"order","notify_id","transaction_id"}. With key, the stand-in
checks the MD5 signature of the requests for that order and signs its answers as the SDK expects.

Start: python3 standin.py [PORT] [RECORD_DIR]   (or env STANDIN_PORT, STANDIN_RECORDS; port 0 picks
a free port). The first line printed is "standin listening on 127.0.0.1:PORT records DIR".
Python 3 standard library only.
"""
import hashlib
import itertools
import json
import os
import secrets
import struct
import sys
import tempfile
import threading
import time
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, urlsplit
from xml.etree import ElementTree
from xml.sax.saxutils import escape

LOCK = threading.Lock()
SEQ = itertools.count(1)
RECORDS = ""
TOKENS = {}        # access token -> (appid, expiry)
TICKETS = {}       # QR ticket -> (scene, expiry)
USED_CODES = set()  # OAuth codes already exchanged
MENUS = {}         # appid -> menu JSON
PUSH_QUOTA = {}    # Baidu site -> remaining quota
PAID = {}          # order -> {"key", "partner", "notify_id", "transaction_id", "refunds": [...]}
PAY_TOKENS = {}    # Tenpay token_id -> order
NOTIFY_IDS = {}    # Alipay notify_id -> order

WX_ERRORS = {
    40001: "invalid credential, access_token is invalid or not latest",
    40002: "invalid grant_type",
    40003: "invalid openid",
    40013: "invalid appid",
    40029: "invalid code",
    40163: "code been used",
    41001: "access_token missing",
    41002: "appid missing",
    41004: "appsecret missing",
    41008: "missing code",
    47001: "data format error",
}
CITIES = [  # (province, city, adcode, lat, lng)
    ("北京市", "北京市", 110000, 39.90469, 116.40717),
    ("上海市", "上海市", 310000, 31.23037, 121.47370),
    ("广东省", "广州市", 440100, 23.12908, 113.26436),
    ("广东省", "深圳市", 440300, 22.54286, 114.05956),
    ("浙江省", "杭州市", 330100, 30.27415, 120.15515),
    ("四川省", "成都市", 510100, 30.57285, 104.06680),
    ("湖北省", "武汉市", 420100, 30.59276, 114.30525),
    ("陕西省", "西安市", 610100, 34.34127, 108.93984),
]


def now():
    return int(time.time())


def wx_error(code):
    return {"errcode": code, "errmsg": WX_ERRORS[code]}


def md5_hex(text, charset="utf-8"):
    return hashlib.md5(text.encode(charset, "replace")).hexdigest()


def sign_source(params):
    """k=v pairs of the non-empty parameters other than sign/sign_type, sorted by name."""
    return "&".join(k + "=" + params[k] for k in sorted(params)
                    if k not in ("sign", "sign_type") and params[k] != "")


def key_sign(params, key):
    """MD5 over the sorted pairs and &key=KEY (Tenpay and WeChat Pay), upper-case hex."""
    return md5_hex(sign_source(params) + "&key=" + key).upper()


def png(width, height, pixel):
    """A PNG of width x height whose pixel(x, y) gives an (r, g, b) tuple."""
    rows = b"".join(b"\x00" + bytes(c for x in range(width) for c in pixel(x, y)) for y in range(height))

    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b""))


def code_image(text, modules=25, scale=8):
    """A square module pattern made from the ticket's hash, with three finder squares (it stands in
    for the QR picture; it is not a scannable QR code)."""
    bits = "".join(format(b, "08b") for b in hashlib.sha512(text.encode()).digest()) * 2

    def dark(mx, my):
        for fx, fy in ((0, 0), (modules - 7, 0), (0, modules - 7)):
            if fx <= mx < fx + 7 and fy <= my < fy + 7:
                dx, dy = mx - fx, my - fy
                return dx in (0, 6) or dy in (0, 6) or (2 <= dx <= 4 and 2 <= dy <= 4)
        return bits[my * modules + mx] == "1"
    size = (modules + 2) * scale

    def pixel(x, y):
        mx, my = x // scale - 1, y // scale - 1
        inside = 0 <= mx < modules and 0 <= my < modules
        return (0, 0, 0) if inside and dark(mx, my) else (255, 255, 255)
    return png(size, size, pixel)


def avatar_image(openid):
    r, g, b = hashlib.md5(openid.encode()).digest()[:3]
    return png(64, 64, lambda x, y: (r, g, b))


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    server_version = "standin/1"

    def log_message(self, fmt, *args):
        pass

    # ---- plumbing -------------------------------------------------------------------------
    def do_GET(self):
        self.handle_any()

    def do_POST(self):
        self.handle_any()

    def handle_any(self):
        length = int(self.headers.get("Content-Length") or 0)
        self.raw = self.rfile.read(length) if length > 0 else b""
        parts = urlsplit(self.path)
        segs = parts.path.lstrip("/").split("/", 1)
        if "." in segs[0] or segs[0] in ("__standin", "standin"):
            self.host, self.route = segs[0].lower(), "/" + (segs[1] if len(segs) > 1 else "")
        else:
            self.host, self.route = (self.headers.get("Host") or "").split(":")[0].lower(), parts.path
        self.query = dict(parse_qsl(parts.query, keep_blank_values=True))
        self.body = self.raw.decode("utf-8", "replace")
        self.record()
        handler = ROUTES.get((self.host, self.route))
        if self.host == "standin" and self.route.startswith("/avatar/"):
            handler = standin_avatar
        try:
            if handler is None:
                self.send(404, "text/plain", "stand-in: no route for %s%s" % (self.host, self.route))
            else:
                handler(self)
        except Exception as exc:  # the answer, not a crash, tells the caller what went wrong
            self.send(500, "text/plain", "stand-in error: %r" % (exc,))

    def record(self):
        seq = next(SEQ)
        item = {"seq": seq, "time": time.strftime("%Y-%m-%dT%H:%M:%S"), "method": self.command,
                "host": self.host, "path": self.route, "query": self.query,
                "headers": dict(self.headers.items()), "body": self.body}
        name = "%06d-%s%s.json" % (seq, self.host, self.route.replace("/", "_"))
        with open(os.path.join(RECORDS, name), "w", encoding="utf-8") as f:
            json.dump(item, f, ensure_ascii=False, indent=1)

    def send(self, status, ctype, body, headers=()):
        data = body if isinstance(body, bytes) else body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        for k, v in headers:
            self.send_header(k, v)
        self.end_headers()
        self.wfile.write(data)

    def json(self, obj, status=200):
        self.send(status, "application/json; charset=utf-8", json.dumps(obj, ensure_ascii=False))

    def xml(self, root, pairs, cdata=False):
        inner = "".join("<%s>%s</%s>" % (k, ("<![CDATA[%s]]>" % v) if cdata else escape(v), k) for k, v in pairs)
        self.send(200, "text/xml; charset=utf-8", "<%s>%s</%s>" % (root, inner, root))

    def params(self):
        """Query plus form body (Tenpay sends either)."""
        p = dict(self.query)
        ctype = self.headers.get("Content-Type") or ""
        if self.raw and "json" not in ctype and "xml" not in ctype:
            p.update(parse_qsl(self.body, keep_blank_values=True))
        return p

    def json_body(self):
        try:
            return json.loads(self.body)
        except ValueError:
            return None

    def wx_token(self):
        """The appid of a valid access_token in the query, or an error code."""
        token = self.query.get("access_token", "")
        if not token:
            return None, 41001
        with LOCK:
            entry = TOKENS.get(token)
        if entry is None or entry[1] < now():
            return None, 40001
        return entry[0], 0


# ---- control ----------------------------------------------------------------------------
def control_pay(h):
    p = h.params()
    body = h.json_body()
    if isinstance(body, dict):
        p.update({k: str(v) for k, v in body.items()})
    order = p.get("order", "")
    if not order:
        return h.json({"error": "order missing"}, 400)
    entry = {"key": p.get("key", ""), "partner": p.get("partner", ""), "refunds": [],
             "notify_id": secrets.token_hex(16), "transaction_id": time.strftime("%Y%m%d") + secrets.token_hex(6)}
    with LOCK:
        PAID[order] = entry
        NOTIFY_IDS[entry["notify_id"]] = order
    h.json({"order": order, "notify_id": entry["notify_id"], "transaction_id": entry["transaction_id"]})


# ---- WeChat -----------------------------------------------------------------------------
def issue_token(appid, ttl=7200):
    token = secrets.token_urlsafe(48)
    with LOCK:
        TOKENS[token] = (appid, now() + ttl)
    return token


def wx_cgi_token(h):
    q = h.query
    if q.get("grant_type") != "client_credential":
        return h.json(wx_error(40002))
    if not q.get("appid"):
        return h.json(wx_error(41002))
    if not q.get("secret"):
        return h.json(wx_error(41004))
    h.json({"access_token": issue_token(q["appid"]), "expires_in": 7200})


def wx_getticket(h):
    appid, err = h.wx_token()
    if err:
        return h.json(wx_error(err))
    if h.query.get("type", "jsapi") != "jsapi":
        return h.json({"errcode": 40097, "errmsg": "invalid args"})
    h.json({"errcode": 0, "errmsg": "ok", "ticket": secrets.token_urlsafe(60), "expires_in": 7200})


def wx_menu_create(h):
    appid, err = h.wx_token()
    if err:
        return h.json(wx_error(err))
    menu = h.json_body()
    if not isinstance(menu, dict) or not isinstance(menu.get("button"), list) or not menu["button"]:
        return h.json(wx_error(47001))
    with LOCK:
        MENUS[appid] = menu
    h.json({"errcode": 0, "errmsg": "ok"})


def wx_menu_delete(h):
    appid, err = h.wx_token()
    if err:
        return h.json(wx_error(err))
    with LOCK:
        MENUS.pop(appid, None)
    h.json({"errcode": 0, "errmsg": "ok"})


def wx_qrcode_create(h):
    appid, err = h.wx_token()
    if err:
        return h.json(wx_error(err))
    req = h.json_body()
    info = req.get("action_info", {}) if isinstance(req, dict) else {}
    scene = info.get("scene", {}) if isinstance(info, dict) else {}
    if not isinstance(req, dict) or not req.get("action_name") or not isinstance(scene, dict) \
            or ("scene_str" not in scene and "scene_id" not in scene):
        return h.json(wx_error(47001))
    expire = 0
    if not str(req["action_name"]).startswith("QR_LIMIT"):
        expire = min(int(req.get("expire_seconds") or 60), 2592000)
    ticket = secrets.token_urlsafe(40)
    with LOCK:
        TICKETS[ticket] = (str(scene.get("scene_str", scene.get("scene_id"))), now() + expire if expire else 2 ** 40)
    answer = {"ticket": ticket, "url": "http://weixin.qq.com/q/" + hashlib.sha1(ticket.encode()).hexdigest()[:22]}
    if expire:
        answer["expire_seconds"] = expire
    h.json(answer)


def mp_showqrcode(h):
    ticket = h.query.get("ticket", "")
    with LOCK:
        entry = TICKETS.get(ticket)
    if entry is None or entry[1] < now():
        return h.send(404, "text/plain", "stand-in: unknown or expired ticket")
    h.send(200, "image/png", code_image(ticket))


def wx_oauth_token(h):
    q = h.query
    if q.get("grant_type") != "authorization_code":
        return h.json(wx_error(40002))
    if not q.get("appid"):
        return h.json(wx_error(41002))
    if not q.get("secret"):
        return h.json(wx_error(41004))
    code = q.get("code", "")
    if not code:
        return h.json(wx_error(41008))
    with LOCK:
        if (q["appid"], code) in USED_CODES:
            return h.json(wx_error(40163))
        USED_CODES.add((q["appid"], code))
    # The part of the code before the first '.' names the user, so a test can log one user in
    # again with a fresh code ("alice.1", "alice.2").
    user = code.split(".")[0]
    openid = "o" + hashlib.sha1((q["appid"] + ":" + user).encode()).hexdigest()[:27]
    h.json({"access_token": issue_token(q["appid"]), "expires_in": 7200,
            "refresh_token": secrets.token_urlsafe(48), "openid": openid, "scope": "snsapi_userinfo"})


def wx_user_info(h):
    appid, err = h.wx_token()
    if err:
        return h.json(wx_error(err))
    openid = h.query.get("openid", "")
    if len(openid) < 6:
        return h.json(wx_error(40003))
    base = "http://%s/standin/avatar/" % h.headers.get("Host", "127.0.0.1")
    h.json({"subscribe": 1, "openid": openid, "nickname": "用户" + openid[-6:], "sex": 0,
            "language": h.query.get("lang", "zh_CN"), "city": "", "province": "", "country": "",
            "headimgurl": base + openid + ".png", "subscribe_time": now()})


def standin_avatar(h):
    openid = h.route.rsplit("/", 1)[-1].rsplit(".", 1)[0]
    h.send(200, "image/png", avatar_image(openid))


def wx_template_send(h):
    appid, err = h.wx_token()
    if err:
        return h.json(wx_error(err))
    msg = h.json_body()
    if not isinstance(msg, dict) or not msg.get("template_id"):
        return h.json(wx_error(47001))
    if not msg.get("touser"):
        return h.json(wx_error(40003))
    h.json({"errcode": 0, "errmsg": "ok", "msgid": secrets.randbelow(2 ** 31)})


# ---- Baidu, Bing, QQ map ----------------------------------------------------------------
def baidu_oauth_token(h):
    q = h.query
    if q.get("grant_type") != "client_credentials":
        return h.json({"error": "unsupported_grant_type", "error_description": "The authorization grant type is not supported"}, 400)
    if not q.get("client_id") or not q.get("client_secret"):
        return h.json({"error": "invalid_client", "error_description": "client id or secret missing"}, 401)
    h.json({"access_token": issue_token(q["client_id"], 2592000), "expires_in": 2592000,
            "refresh_token": secrets.token_urlsafe(48), "scope": "public", "session_key": secrets.token_hex(16)})


def baidu_urls(h):
    site, token = h.query.get("site", ""), h.query.get("token", "")
    if not site:
        return h.json({"error": 400, "message": "site error"}, 400)
    if not token:
        return h.json({"error": 401, "message": "token is not valid"}, 401)
    urls = [line.strip() for line in h.body.splitlines() if line.strip()]
    if not urls:
        return h.json({"error": 400, "message": "empty content"}, 400)
    with LOCK:
        remain = PUSH_QUOTA.get(site, 100000) - len(urls)
        if remain < 0:
            return h.json({"error": 400, "message": "over quota"}, 400)
        PUSH_QUOTA[site] = remain
    h.json({"remain": remain, "success": len(urls)})


def bing_submit(h):
    if not h.query.get("apikey"):
        return h.json({"ErrorCode": 14, "Message": "NotAuthorized"}, 401)
    req = h.json_body()
    if not isinstance(req, dict) or not req.get("siteUrl") or not isinstance(req.get("urlList"), list) \
            or not req["urlList"]:
        return h.json({"ErrorCode": 3, "Message": "InvalidParameter"}, 400)
    h.json({"d": None})


def map_ip_location(h):
    key, ip = h.query.get("key", ""), h.query.get("ip", "")
    if not key:
        return h.json({"status": 311, "message": "key格式错误"})
    octets = ip.split(".")
    if len(octets) != 4 or not all(o.isdigit() and int(o) < 256 for o in octets):
        return h.json({"status": 382, "message": "IP无效"})
    # The /16 network of the address picks the city, so one network always lands in one place.
    province, city, adcode, lat, lng = CITIES[(int(octets[0]) * 256 + int(octets[1])) % len(CITIES)]
    h.json({"status": 0, "message": "query ok", "result": {
        "ip": ip, "location": {"lat": lat, "lng": lng},
        "ad_info": {"nation": "中国", "province": province, "city": city, "district": "", "adcode": adcode}}})


# ---- payment gateways -------------------------------------------------------------------
def paid_entry(order):
    with LOCK:
        return PAID.get(order)


def sign_ok(entry, params):
    """With a merchant key given to the control route, the request's sign must match it."""
    return not entry or not entry["key"] or params.get("sign", "").upper() == key_sign(params, entry["key"])


def tenpay_answer(h, entry, pairs):
    if entry and entry["key"]:
        pairs = pairs + [("sign", key_sign(dict(pairs), entry["key"]))]
    h.xml("root", pairs)


def alipay_gateway(h):
    p = h.params()
    if p.get("service") == "notify_verify":
        with LOCK:
            order = NOTIFY_IDS.get(p.get("notify_id", ""))
            entry = PAID.get(order) if order else None
        ok = entry is not None and (not entry["partner"] or entry["partner"] == p.get("partner", ""))
        return h.send(200, "text/plain", "true" if ok else "false")
    order = p.get("out_trade_no", "")
    if not order or not p.get("partner") or not p.get("sign"):
        return h.send(200, "text/html; charset=utf-8", "<p>stand-in cashier: ILLEGAL_ARGUMENT</p>")
    entry = paid_entry(order)
    state = "paid" if entry else "not paid"
    h.send(200, "text/html; charset=utf-8", "<p>stand-in cashier: order %s %s, total_fee %s</p>"
           % (escape(order), state, escape(p.get("total_fee", ""))))


def chinabank_paygate(h):
    """The Chinabank cashier the browser's form goes to: v_md5info = MD5(v_amount v_moneytype v_oid
    v_mid v_url key), upper-case hex, checked when a test gave the merchant key."""
    p = h.params()
    for name in ("v_mid", "v_oid", "v_amount", "v_moneytype", "v_url", "v_md5info"):
        if not p.get(name):
            return h.send(200, "text/html; charset=utf-8", "<p>stand-in cashier: %s missing</p>" % name)
    entry = paid_entry(p["v_oid"])
    if entry and entry["key"] and p["v_md5info"].upper() != md5_hex(
            p["v_amount"] + p["v_moneytype"] + p["v_oid"] + p["v_mid"] + p["v_url"] + entry["key"]).upper():
        return h.send(200, "text/html; charset=utf-8", "<p>stand-in cashier: sign error</p>")
    h.send(200, "text/html; charset=utf-8", "<p>stand-in cashier: order %s %s, v_amount %s</p>"
           % (escape(p["v_oid"]), "paid" if entry else "not paid", escape(p["v_amount"])))


def tenpay_wappay_init(h):
    p = h.params()
    for name in ("ver", "bargainor_id", "sp_billno", "total_fee", "notify_url", "sign"):
        if not p.get(name):
            return h.xml("root", [("err_info", "stand-in: %s missing" % name)])
    if not sign_ok(paid_entry(p["sp_billno"]), p):
        return h.xml("root", [("err_info", "stand-in: sign error")])
    token = secrets.token_hex(16)
    with LOCK:
        PAY_TOKENS[token] = p["sp_billno"]
    h.xml("root", [("token_id", token)])


def tenpay_wappay_gate(h):
    with LOCK:
        order = PAY_TOKENS.get(h.query.get("token_id", ""))
    if order is None:
        return h.send(200, "text/html; charset=utf-8", "<p>stand-in cashier: unknown token, not paid</p>")
    h.send(200, "text/html; charset=utf-8", "<p>stand-in cashier: order %s %s</p>"
           % (escape(order), "paid" if paid_entry(order) else "not paid"))


def tenpay_refund_query(h):
    p = h.params()
    entry = paid_entry(p.get("out_trade_no", ""))
    if not p.get("partner") or not p.get("sign"):
        return tenpay_answer(h, None, [("retcode", "88"), ("retmsg", "stand-in: partner or sign missing")])
    if entry is None or not entry["refunds"]:
        return tenpay_answer(h, entry, [("retcode", "88"), ("retmsg", "stand-in: no refund for this order")])
    if not sign_ok(entry, p):
        return tenpay_answer(h, entry, [("retcode", "88"), ("retmsg", "stand-in: sign error")])
    pairs = [("retcode", "0"), ("retmsg", ""), ("partner", p["partner"]), ("out_trade_no", p["out_trade_no"]),
             ("refund_count", str(len(entry["refunds"])))]
    for i, r in enumerate(entry["refunds"]):
        pairs += [("refund_state_%d" % i, r["state"]), ("out_refund_no_%d" % i, r["out_refund_no"]),
                  ("refund_fee_%d" % i, r["refund_fee"])]
    tenpay_answer(h, entry, pairs)


def tenpay_refund(h):
    p = h.params()
    entry = paid_entry(p.get("out_trade_no", ""))
    for name in ("partner", "out_trade_no", "out_refund_no", "total_fee", "refund_fee", "sign"):
        if not p.get(name):
            return tenpay_answer(h, None, [("retcode", "88"), ("retmsg", "stand-in: %s missing" % name)])
    if entry is None:
        return tenpay_answer(h, None, [("retcode", "88"), ("retmsg", "stand-in: order not paid")])
    if not sign_ok(entry, p):
        return tenpay_answer(h, entry, [("retcode", "88"), ("retmsg", "stand-in: sign error")])
    refunded = sum(int(r["refund_fee"]) for r in entry["refunds"])
    if not p["refund_fee"].isdigit() or refunded + int(p["refund_fee"]) > int(p["total_fee"] or 0):
        return tenpay_answer(h, entry, [("retcode", "88"), ("retmsg", "stand-in: refund_fee too large")])
    with LOCK:
        entry["refunds"].append({"out_refund_no": p["out_refund_no"], "refund_fee": p["refund_fee"], "state": "1"})
    tenpay_answer(h, entry, [("retcode", "0"), ("retmsg", ""), ("partner", p["partner"]),
                             ("out_trade_no", p["out_trade_no"]), ("out_refund_no", p["out_refund_no"]),
                             ("refund_fee", p["refund_fee"]), ("refund_status", "1")])


def tenpay_bill(h):
    p = h.params()
    if not p.get("spid") or not p.get("trans_time") or not p.get("sign"):
        return h.send(200, "text/plain; charset=utf-8", "stand-in: spid, trans_time or sign missing")
    with LOCK:
        lines = ["%s,%s,%s" % (p["trans_time"], o, e["transaction_id"]) for o, e in PAID.items()
                 if not e["partner"] or e["partner"] == p["spid"]]
    h.send(200, "text/plain; charset=utf-8", "\n".join(["trans_time,sp_billno,transaction_id"] + lines) + "\n")


def wxpay_unifiedorder(h):
    def fail(msg):
        h.xml("xml", [("return_code", "FAIL"), ("return_msg", msg)], cdata=True)
    try:
        root = ElementTree.fromstring(h.raw)
    except ElementTree.ParseError:
        return fail("XML格式错误")
    p = {child.tag: (child.text or "") for child in root}
    required = ["appid", "mch_id", "nonce_str", "sign", "body", "out_trade_no", "total_fee",
                "spbill_create_ip", "notify_url", "trade_type"]
    if p.get("trade_type") == "JSAPI":
        required.append("openid")
    for name in required:
        if not p.get(name):
            return fail("stand-in: %s missing" % name)
    entry = paid_entry(p["out_trade_no"])
    if not sign_ok(entry, p):
        return fail("签名错误")
    pairs = [("return_code", "SUCCESS"), ("return_msg", "OK"), ("appid", p["appid"]), ("mch_id", p["mch_id"]),
             ("nonce_str", secrets.token_hex(16)), ("sign", ""), ("result_code", "SUCCESS"),
             ("prepay_id", "wx" + time.strftime("%Y%m%d%H%M%S") + secrets.token_hex(8)),
             ("trade_type", p["trade_type"])]
    pairs[5] = ("sign", key_sign(dict(pairs), entry["key"]) if entry and entry["key"] else "")
    h.xml("xml", pairs, cdata=True)


ROUTES = {
    ("__standin", "/pay"): control_pay,
    ("api.weixin.qq.com", "/cgi-bin/token"): wx_cgi_token,
    ("api.weixin.qq.com", "/cgi-bin/ticket/getticket"): wx_getticket,
    ("api.weixin.qq.com", "/cgi-bin/menu/create"): wx_menu_create,
    ("api.weixin.qq.com", "/cgi-bin/menu/delete"): wx_menu_delete,
    ("api.weixin.qq.com", "/cgi-bin/qrcode/create"): wx_qrcode_create,
    ("api.weixin.qq.com", "/sns/oauth2/access_token"): wx_oauth_token,
    ("api.weixin.qq.com", "/cgi-bin/user/info"): wx_user_info,
    ("api.weixin.qq.com", "/cgi-bin/message/template/send"): wx_template_send,
    ("mp.weixin.qq.com", "/cgi-bin/showqrcode"): mp_showqrcode,
    ("openapi.baidu.com", "/oauth/2.0/token"): baidu_oauth_token,
    ("data.zz.baidu.com", "/urls"): baidu_urls,
    ("ssl.bing.com", "/webmaster/api.svc/json/SubmitUrlbatch"): bing_submit,
    ("apis.map.qq.com", "/ws/location/v1/ip"): map_ip_location,
    ("mapi.alipay.com", "/gateway.do"): alipay_gateway,
    ("pay3.chinabank.com.cn", "/PayGate"): chinabank_paygate,
    ("wap.tenpay.com", "/cgi-bin/wappayv2.0/wappay_init.cgi"): tenpay_wappay_init,
    ("wap.tenpay.com", "/cgi-bin/wappayv2.0/wappay_gate.cgi"): tenpay_wappay_gate,
    ("gw.tenpay.com", "/gateway/normalrefundquery.xml"): tenpay_refund_query,
    ("mch.tenpay.com", "/refundapi/gateway/refund.xml"): tenpay_refund,
    ("mch.tenpay.com", "/cgi-bin/mchdown_real_new.cgi"): tenpay_bill,
    ("api.mch.weixin.qq.com", "/pay/unifiedorder"): wxpay_unifiedorder,
}


class Server(ThreadingHTTPServer):
    daemon_threads = True


def main(argv):
    global RECORDS
    port = int(argv[1] if len(argv) > 1 else os.environ.get("STANDIN_PORT", "18080"))
    RECORDS = argv[2] if len(argv) > 2 else os.environ.get("STANDIN_RECORDS") or tempfile.mkdtemp(prefix="standin-")
    os.makedirs(RECORDS, exist_ok=True)
    server = Server(("127.0.0.1", port), Handler)
    print("standin listening on 127.0.0.1:%d records %s" % (server.server_address[1], RECORDS), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    server.server_close()


if __name__ == "__main__":
    main(sys.argv)
