#!/usr/bin/env python3
# Stand-in for SQL Server: speaks just enough of the TDS protocol on 127.0.0.1 for
# System.Data.SqlClient to log in and run the DAL's queries, which it runs on an in-memory
# SQLite database loaded from the given .sql files.
# Usage: python3 stubs/sqlserver.py PORT FILE.sql...
import socketserver, sqlite3, struct, sys, threading

COLLATION = b'\x09\x04\xd0\x00\x34'
db = sqlite3.connect(':memory:', check_same_thread=False)
for name in sys.argv[2:]:
    with open(name, encoding='utf-8') as f:
        db.executescript(f.read())
lock = threading.Lock()


def done(count=0, status=0):
    return struct.pack('<BHHQ', 0xFD, status, 0, count)


def nvarchar(text):
    data = text.encode('utf-16-le')
    return struct.pack('<H', len(data)) + data


def param(body, pos):
    """Reads one RPC parameter (name, status, NVARCHAR or INTN value); returns it and the next position."""
    size = body[pos] * 2
    name = body[pos + 1:pos + 1 + size].decode('utf-16-le')
    pos += 2 + size
    kind = body[pos]
    if kind == 0xE7:
        length = struct.unpack_from('<H', body, pos + 8)[0]
        return name, body[pos + 10:pos + 10 + length].decode('utf-16-le'), pos + 10 + length
    length = body[pos + 2]
    value = int.from_bytes(body[pos + 3:pos + 3 + length], 'little', signed=True) if length else None
    return name, value, pos + 3 + length


def query(sql, args):
    with lock:
        cursor = db.execute(sql, args)
        rows = cursor.fetchall()
    names = [column[0] for column in cursor.description]
    ints = [all(isinstance(row[i], int) for row in rows if row[i] is not None) for i in range(len(names))]
    out = bytearray(struct.pack('<BH', 0x81, len(names)))
    for name, is_int in zip(names, ints):
        out += struct.pack('<IH', 0, 1)
        out += b'\x26\x04' if is_int else b'\xe7\x40\x1f' + COLLATION
        out += bytes([len(name)]) + name.encode('utf-16-le')
    for row in rows:
        out.append(0xD1)
        for value, is_int in zip(row, ints):
            if value is None:
                out += b'\x00' if is_int else b'\xff\xff'
            else:
                out += b'\x04' + struct.pack('<i', value) if is_int else nvarchar(str(value))
    return bytes(out + done(len(rows), 0x10))


class Handler(socketserver.BaseRequestHandler):
    def read(self, size):
        data = b''
        while len(data) < size:
            chunk = self.request.recv(size - len(data))
            if not chunk:
                raise EOFError
            data += chunk
        return data

    def handle(self):
        try:
            while True:
                kind, body, status = 0, b'', 0
                while not status & 1:
                    kind, status, length = struct.unpack('>BBH', self.read(8)[:4])
                    body += self.read(length - 8)
                self.reply(kind, body)
        except EOFError:
            pass

    def reply(self, kind, body):
        if kind == 0x12:
            out = b'\x00\x00\x0b\x00\x06\x01\x00\x11\x00\x01\xff' + b'\x10\x00\x00\x00\x00\x00' + b'\x02'
        elif kind == 0x10:
            ack = b'\x01\x74\x00\x00\x04' + bytes([len('stand-in')]) + 'stand-in'.encode('utf-16-le') + b'\x10\x00\x00\x00'
            env = b'\x07\x05' + COLLATION + b'\x00'
            out = struct.pack('<BH', 0xAD, len(ack)) + ack + struct.pack('<BH', 0xE3, len(env)) + env + done()
        elif kind == 0x01:
            skip = struct.unpack_from('<I', body)[0]
            out = query(body[skip:].decode('utf-16-le'), {})
        else:
            pos = struct.unpack_from('<I', body)[0] + 6
            _, sql, pos = param(body, pos)
            _, _, pos = param(body, pos)
            args = {}
            while pos < len(body):
                name, value, pos = param(body, pos)
                args[name.lstrip('@')] = value
            out = query(sql, args)
        for start in range(0, len(out), 4000):
            part = out[start:start + 4000]
            last = start + 4000 >= len(out)
            self.request.sendall(struct.pack('>BBHHBB', 0x04, last, len(part) + 8, 0, 1, 0) + part)


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer.daemon_threads = True
socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
